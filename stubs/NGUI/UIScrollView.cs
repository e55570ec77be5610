// Stand-in for NGUI's UIScrollView as the project modified it (drag to refresh at the top, drag to get more at the bottom).
// The content is the scroll view's children; scrolling moves the scroll view's transform and shifts its panel's clip offset
// the other way, so the clip region stays where it is on screen. Dragging itself is not simulated: DragPastEnd stands for
// a drag released past either end, DragBy for one released after moving the content by a given amount.
// A panel whose clip region was never given a size gets one when the scroll view first needs it: the size of the screen,
// placed at the content's start (its contentPivot corner) as the content lies then, as a designed prefab would have it.
using System;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    public delegate void OnDragNotification();

    /// <summary>Run when a drag is released (a UICenterOnChild under the scroll view centres the row nearest the middle).</summary>
    [NonSerialized] public OnDragNotification onDragFinished;
    /// <summary>Run when the list is pulled down past its top and released.</summary>
    [NonSerialized] public Action RefreshAction;
    /// <summary>Run when the list is pushed up past its bottom and released, if CanDragToGetMore.</summary>
    [NonSerialized] public Action GetMoreAction;
    public bool CanDragToRefresh = true;
    public bool CanDragToGetMore = true;
    /// <summary>False while a refresh is waiting for its data (set again by CallBackAfterRecvRefreshData).</summary>
    public bool isCanRefresh = true;
    /// <summary>False while a get-more is waiting for its data (set again by CallBackAfterRecvGetMoreData).</summary>
    public bool isCanGetMore = true;

    [NonSerialized] public bool mCalculatedBounds = false;
    [NonSerialized] Bounds mBounds;
    [NonSerialized] UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
                if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    /// <summary>Bounds of the content's widgets in the scroll view's local space.</summary>
    public Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
            }
            return mBounds;
        }
    }

    void Awake()
    {
        mPanel = panel;
    }

    /// <summary>The clip region of the panel, first giving an unsized one its place at the start of the content.</summary>
    Vector4 ClipRegion(Bounds b)
    {
        UIPanel p = panel;
        Vector4 region = p.baseClipRegion;
        if ((region.z <= 0f || region.w <= 0f) && b.size.x + b.size.y > 0f)
        {
            Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
            float w = Screen.width;
            float h = Screen.height;
            float anchorX = b.min.x + b.size.x * pv.x;
            float anchorY = b.min.y + b.size.y * pv.y;
            Vector2 co = p.clipOffset;
            p.baseClipRegion = new Vector4(anchorX + (0.5f - pv.x) * w - co.x, anchorY + (0.5f - pv.y) * h - co.y, w, h);
        }
        return p.finalClipRegion;
    }

    public void InvalidateBounds()
    {
        mCalculatedBounds = false;
    }

    /// <summary>Moves the content by the given amount, shifting the clip offset back so the clip region stays put.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        panel.clipOffset = co;
    }

    /// <summary>Scrolls to a relative position: x 0 = left edge, 1 = right edge; y 0 = top, 1 = bottom.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;

        Vector4 clip = ClipRegion(b);
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        float left = b.min.x + hx;
        float right = b.max.x - hx;
        float bottom = b.min.y + hy;
        float top = b.max.y - hy;

        float ox = left + (right - left) * x;
        float oy = top + (bottom - top) * y;

        Vector3 relative = Vector3.zero;
        if (canMoveHorizontally) relative.x = clip.x - ox;
        if (canMoveVertically) relative.y = clip.y - oy;
        MoveRelative(relative);
    }

    /// <summary>Scrolls back to the start of the content as given by contentPivot.</summary>
    public void ResetPosition()
    {
        if (!gameObject.activeInHierarchy) return;
        mCalculatedBounds = false;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    /// <summary>Recomputes the content bounds and brings the content back within them where it has gone past an end.</summary>
    public void UpdatePosition()
    {
        mCalculatedBounds = false;
        RestrictWithinBounds(true);
    }

    /// <summary>Keeps the content covering the clip region; returns whether it had to move.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Bounds b = bounds;
        if (b.min.x == b.max.x && b.min.y == b.max.y) return false;
        Vector4 clip = ClipRegion(b);
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);

        Vector3 offset = Vector3.zero;
        if (canMoveHorizontally) offset.x = ConstrainOffset(b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, pv.x);
        if (canMoveVertically) offset.y = ConstrainOffset(b.min.y, b.max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, pv.y);
        if (offset.sqrMagnitude <= 0.01f) return false;

        if (instant)
        {
            MoveRelative(offset);
        }
        else
        {
            SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        }
        return true;
    }

    /// <summary>How far content spanning [min, max] must move along one axis to cover [areaMin, areaMax];
    /// content shorter than the area is aligned to the side given by the pivot (0 = low side, 1 = high side).</summary>
    static float ConstrainOffset(float min, float max, float areaMin, float areaMax, float pivot)
    {
        if (max - min < areaMax - areaMin)
        {
            float areaAnchor = areaMin + (areaMax - areaMin) * pivot;
            float contentAnchor = min + (max - min) * pivot;
            return areaAnchor - contentAnchor;
        }
        if (min > areaMin) return areaMin - min;
        if (max < areaMax) return areaMax - max;
        return 0f;
    }

    /// <summary>
    /// A drag released past an end of the list. up = true: the content was pushed up past its bottom end
    /// (load more): runs GetMoreAction when CanDragToGetMore and no get-more is pending. up = false: the content
    /// was pulled down past its top end (pull to refresh): runs RefreshAction when CanDragToRefresh and no refresh
    /// is pending. Does nothing while the scroll view is disabled or inactive.
    /// </summary>
    public virtual void DragPastEnd(bool up)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;

        mCalculatedBounds = false;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        if (canMoveVertically)
        {
            SetDragAmount(pv.x, up ? 1f : 0f, false);
            RestrictWithinBounds(true);
        }

        if (up)
        {
            if (!CanDragToGetMore || !isCanGetMore || GetMoreAction == null) return;
            isCanGetMore = false;
            GetMoreAction();
        }
        else
        {
            if (!CanDragToRefresh || !isCanRefresh || RefreshAction == null) return;
            isCanRefresh = false;
            RefreshAction();
        }
    }

    /// <summary>A drag that moved the content by relative and was released: the content moves, then onDragFinished runs.</summary>
    public void DragBy(Vector3 relative)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        MoveRelative(relative);
        if (onDragFinished != null) onDragFinished();
    }

    /// <summary>The data asked for by RefreshAction arrived: refreshing is possible again and the list starts from its top.</summary>
    public virtual void CallBackAfterRecvRefreshData()
    {
        isCanRefresh = true;
        isCanGetMore = true;
        ResetPosition();
    }

    /// <summary>The data asked for by GetMoreAction arrived below the list: getting more is possible again; the position is kept within the grown content.</summary>
    public virtual void CallBackAfterRecvGetMoreData()
    {
        isCanGetMore = true;
        UpdatePosition();
    }

    /// <summary>Older data arrived above the list (lists that load more at their top): both drags are possible again.</summary>
    public virtual void CallBackFromTopAfterRecvGetMoreData()
    {
        isCanRefresh = true;
        isCanGetMore = true;
        UpdatePosition();
    }
}
