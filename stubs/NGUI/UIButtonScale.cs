// Stand-in for NGUI's UIButtonScale: scales the target while the button is pressed (or hovered) with a short TweenScale.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    [System.NonSerialized] Vector3 mScale;
    [System.NonSerialized] bool mStarted = false;

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Start();
        // Release always returns to the rest scale here; NGUI's UIButtonScale returns to the hover
        // scale while still hovered.
        TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Times(mScale, pressed) : mScale);
    }

    void OnHover(bool isOver)
    {
        if (!enabled) return;
        Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Times(mScale, hover) : mScale);
    }

    static Vector3 Times(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }
}
