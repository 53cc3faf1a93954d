/*
 * Slides a UI element's anchoredPosition from StartPosition to TargetPosition at constant speed
 * over AnimationTime seconds, after a DelayStartTime wait, and can hide it afterwards. The setters
 * fill the public fields, Play activates the object and starts the coroutine, and the coroutine
 * gets per-axis speeds and direction flags from CalculateSpeed before moving the element once per
 * frame. The five-argument setter leaves IsHide as it was.
 */
using System.Collections;
using UnityEngine;

public class ObjectPositionChange : MonoBehaviour {
    public float AnimationTime;
    public float DelayStartTime;
    public float DelayHideTime;
    public Vector2 StartPosition;
    public Vector2 TargetPosition;
    public bool IsHide;

    private Vector2 _speed;
    private bool isGoingRight;
    private bool isGoingUp;

    public void SetPositionChange(float _animTime, float _delayTime, float _hideDelayTime, Vector2 _start,
        Vector2 _target) {
        AnimationTime = _animTime;
        DelayStartTime = _delayTime;
        DelayHideTime = _hideDelayTime;
        StartPosition = _start;
        TargetPosition = _target;
    }

    public void SetPositionChange(float _animTime, float _delayTime, float _hideDelayTime, Vector2 _start,
        Vector2 _target, bool _isHide) {
        AnimationTime = _animTime;
        DelayStartTime = _delayTime;
        DelayHideTime = _hideDelayTime;
        StartPosition = _start;
        TargetPosition = _target;
        IsHide = _isHide;
    }

    private void CalculateSpeed() {
        // Speeds are signed per axis, e.g. start (0,100) to target (200,0) over 2 s gives
        // (100,-50) per second.
        _speed.x = (TargetPosition.x - StartPosition.x) / AnimationTime;
        _speed.y = (TargetPosition.y - StartPosition.y) / AnimationTime;
        // The direction flags are set afresh for each run, so they decide which clamp bounds apply
        // even after a run that was cut short.
        isGoingRight = _speed.x >= 0;
        isGoingUp = _speed.y >= 0;
    }

    /// <summary>
    /// index is only used in the log line to tell which instance is animating.
    /// </summary>
    public void Play(int index) {
        // Activation comes first because Unity cannot start a coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        StartCoroutine(PlayAnimation(index));
    }

    private IEnumerator PlayAnimation(int index) {
        // Speed and direction are taken before the delay, so position changes made during
        // DelayStartTime alter the clamp bounds but not the speed.
        CalculateSpeed();
        yield return new WaitForSeconds(DelayStartTime);
        var thisTransform = GetComponent<RectTransform>();
        thisTransform.anchoredPosition = StartPosition;
        Debug.Log("Button " + index + ", IsGoingRigt: " + isGoingRight + ", IsGoingUp: " + isGoingUp);
        do {
            // Mathf.Clamp needs its smaller bound first, so each branch orders StartPosition and
            // TargetPosition per axis by direction; in the example above, x is clamped to 0..200
            // and y to 0..100, which also keeps the last frame from overshooting the target.
            if (isGoingRight && isGoingUp) {
                thisTransform.anchoredPosition = new Vector2(Mathf.Clamp(
                        thisTransform.anchoredPosition.x + _speed.x * Time.deltaTime, StartPosition.x,
                        TargetPosition.x),
                    Mathf.Clamp(thisTransform.anchoredPosition.y + _speed.y * Time.deltaTime, StartPosition.y,
                        TargetPosition.y));
            }
            else if (isGoingRight && !isGoingUp) {
                thisTransform.anchoredPosition = new Vector2(Mathf.Clamp(
                        thisTransform.anchoredPosition.x + _speed.x * Time.deltaTime, StartPosition.x, TargetPosition.x),
                    Mathf.Clamp(thisTransform.anchoredPosition.y + _speed.y * Time.deltaTime, TargetPosition.y,
                        StartPosition.y));
            }
            else if (!isGoingRight && !isGoingUp) {
                thisTransform.anchoredPosition = new Vector2(Mathf.Clamp(
                        thisTransform.anchoredPosition.x + _speed.x * Time.deltaTime, TargetPosition.x, StartPosition.x),
                    Mathf.Clamp(thisTransform.anchoredPosition.y + _speed.y * Time.deltaTime, TargetPosition.y,
                        StartPosition.y));
            }
            else {
                thisTransform.anchoredPosition = new Vector2(Mathf.Clamp(
                        thisTransform.anchoredPosition.x + _speed.x * Time.deltaTime, TargetPosition.x,
                        StartPosition.x),
                    Mathf.Clamp(thisTransform.anchoredPosition.y + _speed.y * Time.deltaTime, StartPosition.y,
                        TargetPosition.y));
            }

            // Waits one frame between steps; the loop ends once clamping lands on TargetPosition
            // on both axes.
            yield return null;
        } while (thisTransform.anchoredPosition != TargetPosition);

        // Cleared once the run has ended; the next CalculateSpeed sets both again.
        isGoingRight = false;
        isGoingUp = false;
        // Without IsHide, the element stays visible at the target.
        if (IsHide) {
            yield return new WaitForSeconds(DelayHideTime);
            gameObject.SetActive(false);
        }
    }
}
