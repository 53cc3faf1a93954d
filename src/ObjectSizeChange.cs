/*
 * Grows or shrinks a UI element's localScale from StartSize to TargetSize over AnimationTime
 * seconds after a delay, and can hide it afterwards. The setters fill the public fields, Play
 * activates the object and starts the coroutine, and the coroutine computes speeds, picks expand
 * or compress from the x axis, and steps the scale once per frame. The five-argument setter leaves
 * IsHide unchanged. The z scale is set to 1 at the start and kept through every step.
 */
using System.Collections;
using UnityEngine;

public class ObjectSizeChange : MonoBehaviour {
    public float AnimationTime;
    public float DelayStartTime;
    public float DelayHideTime;
    public Vector2 StartSize;
    public Vector2 TargetSize;
    public bool IsHide;

    private bool _isExpand;
    private Vector2 _speed;

    public void SetSizeChange(float _animTime, float _delayTime, float _hideDelayTime, Vector2 _start, Vector2 _target) {
        AnimationTime = _animTime;
        DelayStartTime = _delayTime;
        DelayHideTime = _hideDelayTime;
        StartSize = _start;
        TargetSize = _target;
    }

    public void SetSizeChange(float _animTime, float _delayTime, float _hideDelayTime, Vector2 _start, Vector2 _target,
        bool _isHide) {
        AnimationTime = _animTime;
        DelayStartTime = _delayTime;
        DelayHideTime = _hideDelayTime;
        StartSize = _start;
        TargetSize = _target;
        IsHide = _isHide;
    }

    /// <summary>
    /// Per-axis speeds are absolute, e.g. start (0,0) to (1,1) in 0.25 s gives 4 per second; x's
    /// direction comes from _isExpand, and y moves towards its own target.
    /// </summary>
    private void CalculateSpeed() {
        _speed.x = Mathf.Abs((StartSize.x - TargetSize.x) / AnimationTime);
        _speed.y = Mathf.Abs((StartSize.y - TargetSize.y) / AnimationTime);
    }

    public void Play() {
        gameObject.SetActive(true);
        // Scale is zeroed before the start delay, so the element is active but not visible until
        // the coroutine applies StartSize.
        GetComponent<RectTransform>().localScale = Vector3.zero;
        StartCoroutine(PlayAnimation());
    }

    private IEnumerator PlayAnimation() {
        CalculateSpeed();
        yield return new WaitForSeconds(DelayStartTime);
        var thisTransform = GetComponent<RectTransform>();
        thisTransform.localScale = new Vector3(StartSize.x, StartSize.y, 1);
        // The branch is chosen from the x axis; y moves towards its target in either branch.
        _isExpand = StartSize.x < TargetSize.x;
        if (_isExpand) {
            // Expand logic
            do {
                // x is capped at TargetSize.x so it never overshoots, e.g. at 4 per second with
                // 0.1 s frames, 0.9 becomes 1 rather than 1.3.
                thisTransform.localScale = new Vector3(
                    thisTransform.localScale.x + _speed.x * Time.deltaTime >= TargetSize.x
                        ? TargetSize.x
                        : thisTransform.localScale.x + _speed.x * Time.deltaTime,
                    Mathf.MoveTowards(thisTransform.localScale.y, TargetSize.y, _speed.y * Time.deltaTime),
                    thisTransform.localScale.z);
                // Waits one frame per step; the loop goes on while x has not reached its target or
                // y differs from its own, since y may land on a different frame than x.
                yield return null;
            } while (thisTransform.localScale.x < TargetSize.x || thisTransform.localScale.y != TargetSize.y);
        }
        else {
            // Compress logic
            do {
                // Mirrors the expand step: x falls and is floored at TargetSize.x.
                thisTransform.localScale = new Vector3(
                    thisTransform.localScale.x - _speed.x * Time.deltaTime <= TargetSize.x
                        ? TargetSize.x
                        : thisTransform.localScale.x - _speed.x * Time.deltaTime,
                    Mathf.MoveTowards(thisTransform.localScale.y, TargetSize.y, _speed.y * Time.deltaTime),
                    thisTransform.localScale.z);
                yield return null;
            } while (thisTransform.localScale.x > TargetSize.x || thisTransform.localScale.y != TargetSize.y);
        }

        // Without IsHide, the element stays at TargetSize.
        if (IsHide) {
            yield return new WaitForSeconds(DelayHideTime);
            gameObject.SetActive(false);
        }
    }
}
