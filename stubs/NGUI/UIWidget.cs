// Stand-in for NGUI's UIWidget: a rectangle with size, pivot, depth and color; it keeps what is set and answers its corners and bounds.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Material mMat;

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public float aspectRatio = 1f;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public virtual int minWidth { get { return 2; } }

    public virtual int minHeight { get { return 2; } }

    public int width
    {
        get { return mWidth; }
        set
        {
            if (value < minWidth) value = minWidth;
            if (mWidth == value || keepAspectRatio == AspectRatioSource.BasedOnHeight) return;
            SetDimensions(value, mHeight);
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            if (value < minHeight) value = minHeight;
            if (mHeight == value || keepAspectRatio == AspectRatioSource.BasedOnWidth) return;
            SetDimensions(mWidth, value);
        }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            // Keep the rectangle where it is on screen, as NGUI does: move the transform by the change of the pivot point.
            Vector2 before = pivotOffset;
            mPivot = value;
            Vector2 after = pivotOffset;
            Transform t = cachedTransform;
            Vector3 scale = t.localScale;
            Vector3 pos = t.localPosition;
            pos.x = Mathf.Round(pos.x + (after.x - before.x) * mWidth * scale.x);
            pos.y = Mathf.Round(pos.y + (after.y - before.y) * mHeight * scale.y);
            t.localPosition = pos;
        }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public virtual Texture mainTexture
    {
        get { return mMat != null ? mMat.mainTexture : null; }
        set { if (mMat != null) mMat.mainTexture = value; }
    }

    public virtual Shader shader
    {
        get { return mMat != null ? mMat.shader : null; }
        set { if (mMat != null) mMat.shader = value; }
    }

    /// <summary>Corners of the rectangle in the widget's local space: bottom-left, top-left, top-right, bottom-right.</summary>
    public virtual Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            // A new array on every call here, so a caller may keep or change it; NGUI hands out
            // one array per widget, which the next call overwrites.
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    public virtual Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            Transform t = cachedTransform;
            for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
            return c;
        }
    }

    public void SetDimensions(int w, int h)
    {
        if (w < minWidth) w = minWidth;
        if (h < minHeight) h = minHeight;
        if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
        {
            h = Mathf.RoundToInt(w / aspectRatio);
        }
        else if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
        {
            w = Mathf.RoundToInt(h * aspectRatio);
        }
        else if (keepAspectRatio == AspectRatioSource.Free && h > 0)
        {
            aspectRatio = (float)w / h;
        }
        if (mWidth == w && mHeight == h) return;
        mWidth = w;
        mHeight = h;
        OnResize();
    }

    /// <summary>Called after the width or height changed.</summary>
    protected virtual void OnResize() { }

    public Bounds CalculateBounds(Transform relativeParent)
    {
        Vector3[] c = localCorners;
        if (relativeParent != null)
        {
            Transform t = cachedTransform;
            for (int i = 0; i < 4; ++i) c[i] = relativeParent.InverseTransformPoint(t.TransformPoint(c[i]));
        }
        Bounds b = new Bounds(c[0], Vector3.zero);
        for (int i = 1; i < 4; ++i) b.Encapsulate(c[i]);
        return b;
    }

    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector3[] c = localCorners;
        box.center = (c[0] + c[2]) * 0.5f;
        box.size = new Vector3(mWidth, mHeight, 0f);
    }

    /// <summary>
    /// Only rounds the local position here; NGUI's version also sets the local scale to the sign of
    /// x and y, and z to one.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        cachedTransform.localPosition = pos;
    }

    /// <summary>
    /// Does nothing here; NGUI's version finds the panel now above the widget and moves the widget
    /// to it when that panel changed.
    /// </summary>
    public void ParentHasChanged()
    {
    }
}
