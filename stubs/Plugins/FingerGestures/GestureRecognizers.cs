// Stand-in for FingerGestures' gesture recognizer components: they keep the object their gesture messages are sent to;
// when the host's fingers make a recognizer's gesture, it sends its message (OnTap, OnLongPress, OnPinch, OnSwipe) with the
// gesture to that object, or to its own object when none is set.
using UnityEngine;

public abstract class GestureRecognizer : MonoBehaviour
{
    public GameObject EventMessageTarget;

    public string EventMessageName;

    // The host's side: the fingers made a gesture; a recognizer of its kind sends it on. Returns whether this one did.
    public abstract bool Recognize(Gesture gesture);
}

public abstract class GestureRecognizerTS<T> : GestureRecognizer where T : Gesture
{
    public override bool Recognize(Gesture gesture)
    {
        if (!(gesture is T) || !enabled)
        {
            return false;
        }
        GameObject target = EventMessageTarget != null ? EventMessageTarget : gameObject;
        target.SendMessage(EventMessageName, gesture, SendMessageOptions.DontRequireReceiver);
        return true;
    }
}

public class TapRecognizer : GestureRecognizerTS<TapGesture>
{
    public TapRecognizer()
    {
        EventMessageName = "OnTap";
    }
}

public class LongPressRecognizer : GestureRecognizerTS<LongPressGesture>
{
    // Seconds the finger stays down before the long press is recognized.
    public float Duration = 1f;

    public LongPressRecognizer()
    {
        EventMessageName = "OnLongPress";
    }
}

public class PinchRecognizer : GestureRecognizerTS<PinchGesture>
{
    public PinchRecognizer()
    {
        EventMessageName = "OnPinch";
    }
}

public class SwipeRecognizer : GestureRecognizerTS<SwipeGesture>
{
    public SwipeRecognizer()
    {
        EventMessageName = "OnSwipe";
    }
}
