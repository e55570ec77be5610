// Stand-in for NGUI's SpringPanel: springs an object (normally a scroll view's panel) to a target local position,
// shifting the panel's clip offset along, and runs onFinished when it arrives.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    [System.NonSerialized] public OnFinished onFinished;

    void Update()
    {
        AdvanceTowardsPosition();
    }

    void AdvanceTowardsPosition()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        // Scaled Time.deltaTime is used here, so a timeScale of zero stops the spring; NGUI uses
        // real time and also updates the scroll view's scrollbars.
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool arrived = false;
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
            arrived = true;
        }
        t.localPosition = after;

        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 offset = after - before;
            Vector2 co = panel.clipOffset;
            co.x -= offset.x;
            co.y -= offset.y;
            panel.clipOffset = co;
        }

        if (arrived && onFinished != null)
        {
            onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
