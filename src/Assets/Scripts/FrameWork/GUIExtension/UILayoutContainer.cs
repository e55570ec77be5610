/*
 * Abstract base for layout containers. It holds an ordered child list plus size, padding and
 * pivot, and each subclass implements UpdateLayout to place the listed children and refresh that
 * size. Static helpers compute bounds in a parent's local space for widgets, containers and box
 * colliders, and merge two bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UILayoutContainer : UIContainer
{
    [SerializeField]
    protected int _width;

    [SerializeField]
    protected int _height;

    [SerializeField]
    protected int _padding;

    [SerializeField]
    protected UIWidget.Pivot _pivot = UIWidget.Pivot.Center;

    [SerializeField]
    protected List<Transform> _childrenList = new List<Transform>();

    public virtual int Width
    {
        get { return this._width; }
        set { this._width = value; }
    }

    public virtual int Height
    {
        get { return this._height; }
        set { this._height = value; }
    }

    public virtual int Padding
    {
        get { return this._padding; }
        set { this._padding = value; }
    }

    public virtual UIWidget.Pivot Pivot
    {
        get { return this._pivot; }
        set { this._pivot = value; }
    }

    public virtual int ChildrenCount
    {
        get { return this._childrenList.Count; }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// No check for duplicates or null is made here, and subclasses may refuse a child, for example
    /// when full.
    /// </summary>
    public virtual bool AddChild(Transform tran)
    {
        this._childrenList.Add(tran);

        return true;
    }

    public virtual Transform GetChild(int index)
    {
        if (index >= 0 && index < this._childrenList.Count)
        {
            return this._childrenList[index];
        }

        return null;
    }

    /// <summary>
    /// Returns the removed entry, or null for an out-of-range index; only the list changes, while
    /// the transform itself is left in place.
    /// </summary>
    public virtual Transform RemoveChild(int index)
    {
        Transform ret = null;
        if (index >= 0 && index < this._childrenList.Count)
        {
            ret = this._childrenList[index];
            this._childrenList.RemoveAt(index);
        }

        return ret;
    }

    public virtual void ClearChildren()
    {
        this._childrenList.Clear();
    }

    /// <summary>
    /// 用a 去合并 b
    /// </summary>
    public static Bounds BoundsHeTi(Bounds a, Bounds b)
    {
        // Only x and y are merged by min and max, so the z extents of both inputs are dropped and
        // the result has zero depth at z 0.
        float minX = a.min.x > b.min.x ? b.min.x : a.min.x;
        float minY = a.min.y > b.min.y ? b.min.y : a.min.y;
        float maxX = a.max.x > b.max.x ? a.max.x : b.max.x;
        float maxY = a.max.y > b.max.y ? a.max.y : b.max.y;
        return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f), new Vector3(maxX - minX, maxY - minY));
    }

    public abstract void UpdateLayout();

    public static Bounds CalculateBoundsRelativeParent(UIWidget widget)
    {
        return widget.CalculateBounds(widget.cachedTransform.parent);
    }

    public static Bounds CalculateBoundsRelativeTrans(UIWidget widget, Transform trans)
    {
        return widget.CalculateBounds(trans);
    }

    /// <summary>
    /// 计算UILayoutContainer Bounds 相对父节点的Bounds
    /// </summary>
    public static Bounds CalculateBoundsRelativeParent(UILayoutContainer container)
    {
        // The pivot offset runs from 0 to 1 starting at the left and bottom, so shifting by (0.5 -
        // offset) times size moves from the pivot point to the center; a TopLeft container 100 by
        // 40 at the origin has offset (0, 1) and center (50, -20).
        Vector2 pivotOffset = NGUIMath.GetPivotOffset(container._pivot);
        Vector3 offset = new Vector3((0.5f - pivotOffset.x) * container.Width, (0.5f - pivotOffset.y) * container.Height, 0);

        Bounds bounds = new Bounds(container.CachedTransform.localPosition + offset, new Vector3(container.Width, container.Height, 0));
        return bounds;
    }

    public static Bounds CalculateBoundsRelativeParent(BoxCollider collider)
    {
        // Only the local position plus the collider's center are used; the collider's rotation and
        // scale are not applied.
        Bounds bounds = new Bounds(collider.transform.localPosition + collider.center, collider.size);
        return bounds;
    }
}
