/*
 * Fades a UI Image or Text from StartAlpha to TargetAlpha at a constant speed, optionally
 * disabling the object afterwards. Callers set the fields with SetAlphaChange or in the Inspector,
 * then call Play, which shows the object at alpha 0 and starts PlayAnimation. The coroutine waits
 * DelayStartTime, snaps to StartAlpha, steps toward TargetAlpha each frame and, if IsHide,
 * deactivates the object DelayHideTime seconds later. When both components are present, the Image
 * is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectAlphaChange : MonoBehaviour
{
  public float AnimationTime;
  public float DelayStartTime;
  public float DelayHideTime;

  public float StartAlpha;
  public float TargetAlpha;

  public bool IsHide;

  private Color newColor;
  private bool _isFadeIn;
  private float _speed;

  /// <summary>
  /// This four-argument form leaves DelayHideTime and IsHide at their previous values.
  /// </summary>
  public void SetAlphaChange(float _animTime, float _delayTime, float _start, float _target)
  {
    AnimationTime = _animTime;
    DelayStartTime = _delayTime;
    StartAlpha = _start;
    TargetAlpha = _target;
  }

  public void SetAlphaChange(float _animTime, float _delayTime, float _hideDelayTime, float _start, float _target, bool _isHide)
  {
    AnimationTime = _animTime;
    DelayStartTime = _delayTime;
    DelayHideTime = _hideDelayTime;
    StartAlpha = _start;
    TargetAlpha = _target;
    IsHide = _isHide;
  }

  void CalculateSpeed()
  {
    // Rate in alpha units per second: 0 to 1 over 0.3 s gives about 3.33. An AnimationTime of 0
    // with different alphas gives an infinite rate, so the fade completes in one frame.
    _speed = Mathf.Abs((StartAlpha - TargetAlpha) / AnimationTime);
  }

  public void Play()
  {
    // Activated first, because Unity cannot start a coroutine on an inactive object.
    gameObject.SetActive(true);

    if (GetComponent<Image>() != null) {
      // Alpha is zeroed so the object stays invisible during the start delay.
      newColor = new Color(GetComponent<Image>().color.r, GetComponent<Image>().color.g, GetComponent<Image>().color.b, 0);
      GetComponent<Image>().color = newColor;
    }
    else if (GetComponent<Text>() != null) {
      newColor = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, 0);
      GetComponent<Text>().color = newColor;
    }
    else {
      // With neither component, nothing animates and the object is left active, even when IsHide
      // is set.
      Debug.Log("No Image or Text component");
      return;
    }

    StartCoroutine(PlayAnimation());
  }

  private System.Collections.IEnumerator PlayAnimation()
  {
    // Speed is computed before the delay, while direction and StartAlpha are read after it.
    CalculateSpeed(); //calculate speed

    yield return new WaitForSeconds(DelayStartTime); //delay animation

    // When StartAlpha equals TargetAlpha, this is false and the fade-out loop exits at once.
    _isFadeIn = StartAlpha < TargetAlpha;

    if (GetComponent<Image>() != null) {
      Image thisObject = GetComponent<Image>();

      newColor = new Color(GetComponent<Image>().color.r, GetComponent<Image>().color.g, GetComponent<Image>().color.b, StartAlpha); //set start alpha
      thisObject.color = newColor;

      if (_isFadeIn) { //fade in
        while (thisObject.color.a < TargetAlpha) {
          // Each frame adds speed times frame time and clamps at TargetAlpha, so the loop ends
          // exactly on it. At 3.33 per second and 60 fps that is about 0.056 per frame, roughly 18
          // frames for 0 to 1.
          newColor = new Color(thisObject.color.r, thisObject.color.g, thisObject.color.b, thisObject.color.a + _speed * Time.deltaTime >= TargetAlpha ? TargetAlpha : thisObject.color.a + _speed * Time.deltaTime);
          thisObject.color = newColor;
          yield return null;
        }
      }
      else { //fade out
        while (thisObject.color.a > TargetAlpha) {
          // Mirror of the fade-in step: it subtracts and clamps at TargetAlpha, so the loop exits
          // once alpha reaches it.
          newColor = new Color(thisObject.color.r, thisObject.color.g, thisObject.color.b, thisObject.color.a - _speed * Time.deltaTime <= TargetAlpha ? TargetAlpha : thisObject.color.a - _speed * Time.deltaTime);
          thisObject.color = newColor;
          yield return null;
        }
      }
    }
    else if (GetComponent<Text>() != null) {
      Text thisObject = GetComponent<Text>();

      newColor = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, StartAlpha); //set start alpha
      thisObject.color = newColor;

      if (_isFadeIn) { //fade in
        while (thisObject.color.a < TargetAlpha) {
          newColor = new Color(thisObject.color.r, thisObject.color.g, thisObject.color.b, thisObject.color.a + _speed * Time.deltaTime >= TargetAlpha ? TargetAlpha : thisObject.color.a + _speed * Time.deltaTime);
          thisObject.color = newColor;
          yield return null;
        }
      }
      else { //fade out
        while (thisObject.color.a > TargetAlpha) {
          newColor = new Color(thisObject.color.r, thisObject.color.g, thisObject.color.b, thisObject.color.a - _speed * Time.deltaTime <= TargetAlpha ? TargetAlpha : thisObject.color.a - _speed * Time.deltaTime);
          thisObject.color = newColor;
          yield return null;
        }
      }
    }

    if (IsHide) { //set active false or not
      // The hide delay counts from the end of the fade, not from Play.
      yield return new WaitForSeconds(DelayHideTime);
      gameObject.SetActive(false);
    }
  }
}
