// Stand-in for NGUI's UIPanel: holds alpha, depth and the clip region (base region plus clip offset) that scroll views move.
// A panel whose base region was never given a size is unclipped: its region is the whole screen.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Vector4 mClipRange = Vector4.zero;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>Clip rectangle in the panel's local space: x, y = center, z, w = size.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>The clip rectangle actually in use: the base region moved by the clip offset.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            float w = mClipRange.z > 0f ? mClipRange.z : Screen.width;
            float h = mClipRange.w > 0f ? mClipRange.w : Screen.height;
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, w, h);
        }
    }
}
