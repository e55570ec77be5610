// Stand-in for NGUI's UIAnchor: keeps its object at a side or corner of the UI screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Camera uiCamera = null;
    public Side side = Side.Center;

    void Start()
    {
        UpdatePosition();
    }

    void Update()
    {
        UpdatePosition();
    }

    /// <summary>Places the anchor in its parent's space, taking the UI root's screen size in UI units.</summary>
    void UpdatePosition()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        float w = root != null ? root.GetRealUIScreenWidth() : Screen.width;
        float h = root != null ? root.GetRealUIScrenHeight() : Screen.height;

        float x = 0f;
        float y = 0f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = -0.5f;
        else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight) x = 0.5f;
        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = 0.5f;
        else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = -0.5f;

        Vector3 pos = new Vector3(Mathf.Round(x * w), Mathf.Round(y * h), transform.localPosition.z);
        Transform parent = transform.parent;
        if (parent != null && root != null && parent != root.transform)
        {
            Vector3 ps = parent.localScale;
            if (ps.x != 0f) pos.x /= ps.x;
            if (ps.y != 0f) pos.y /= ps.y;
        }
        if (transform.localPosition != pos) transform.localPosition = pos;
    }
}
