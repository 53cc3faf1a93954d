/*
 * Turns a UI element's z rotation from StartAngle up to TargetAngle at constant speed after a
 * delay, then hides it after DelayHideTime. Play activates the object and starts the coroutine,
 * which computes the speed first.
 */
using System.Collections;
using UnityEngine;

public class ObjectRotationChange : MonoBehaviour {
    public float AnimationTime;
    public float DelayStartTime;
    public float DelayHideTime;
    public float StartAngle;
    public float TargetAngle;

    private float _speed;

    public void SetRotationChange(float _animTime, float _delayTime, float _hideDelayTime, float _start,
        float _target) {
        AnimationTime = _animTime;
        DelayStartTime = _delayTime;
        DelayHideTime = _hideDelayTime;
        StartAngle = _start;
        TargetAngle = _target;
    }

    private void CalculateSpeed() {
        // The speed is absolute, e.g. 0 to 90 degrees in 0.5 s gives 180 per second; the angle
        // only ever increases.
        _speed = Mathf.Abs((StartAngle - TargetAngle) / AnimationTime);
    }

    public void Play() {
        gameObject.SetActive(true);
        StartCoroutine(PlayAnimation());
    }

    private IEnumerator PlayAnimation() {
        CalculateSpeed();
        yield return new WaitForSeconds(DelayStartTime);
        var thisTransform = GetComponent<RectTransform>();
        // Kept here, since eulerAngles reads back within 0 to 360: 360 as 0, -90 as 270.
        var angle = StartAngle;
        thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y,
            StartAngle);
        do {
            // The step is capped at TargetAngle so the loop ends exactly on it; if TargetAngle is
            // below StartAngle, the first frame jumps straight to it.
            angle = angle + _speed * Time.deltaTime >= TargetAngle
                ? TargetAngle
                : angle + _speed * Time.deltaTime;
            thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, angle);
            yield return null;
        } while (angle < TargetAngle);

        yield return new WaitForSeconds(DelayHideTime);
        gameObject.SetActive(false);
    }
}
