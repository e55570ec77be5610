// Stand-in for the iTween animation plug-in (the older API the app uses): easing curves, and moveTo sliding an object's local position over frame time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only five curves here; iTween itself offers many more easing types.
    /// </summary>
    public enum EasingType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeOutBack
    }

    private const EasingType MoveEasing = EasingType.easeInOutQuad;

    private Vector3 _from;
    private Vector3 _to;
    private float _duration;
    private float _delay;
    private float _elapsed;
    private bool _started;
    private bool _running;

    // The value between start and end at progress value (0..1) along the curve.
    public static float Easing(float start, float end, float value, EasingType easingType)
    {
        float change = end - start;
        switch (easingType)
        {
            case EasingType.easeInQuad:
                return change * value * value + start;
            case EasingType.easeOutQuad:
                return -change * value * (value - 2f) + start;
            case EasingType.easeInOutQuad:
                value *= 2f;
                if (value < 1f)
                {
                    return change / 2f * value * value + start;
                }
                value -= 1f;
                return -change / 2f * (value * (value - 2f) - 1f) + start;
            case EasingType.easeOutBack:
                const float overshoot = 1.70158f;
                value -= 1f;
                return change * (value * value * ((overshoot + 1f) * value + overshoot) + 1f) + start;
            default:
                return change * value + start;
        }
    }

    // Moves target's local position to position in time seconds, after delay seconds.
    // A new move on the same object replaces the one under way, starting from where it is.
    public static void moveTo(GameObject target, float time, float delay, Vector3 position)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween._to = position;
        tween._duration = time;
        tween._delay = delay;
        tween._elapsed = 0f;
        tween._started = false;
        tween._running = true;
    }

    private void Update()
    {
        if (!_running)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        if (_elapsed < _delay)
        {
            return;
        }
        if (!_started)
        {
            _from = transform.localPosition;
            _started = true;
        }
        float progress = _duration > 0f ? (_elapsed - _delay) / _duration : 1f;
        if (progress >= 1f)
        {
            transform.localPosition = _to;
            _running = false;
            return;
        }
        transform.localPosition = new Vector3(
            Easing(_from.x, _to.x, progress, MoveEasing),
            Easing(_from.y, _to.y, progress, MoveEasing),
            Easing(_from.z, _to.z, progress, MoveEasing));
    }
}
