// Stand-in for NGUI's TweenColor: tweens the color of the widget on the object (or the first one below it).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    [System.NonSerialized] UIWidget mWidget;

    UIWidget cachedWidget
    {
        get
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
                if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
            }
            return mWidget;
        }
    }

    public Color value
    {
        get { return cachedWidget != null ? cachedWidget.color : Color.black; }
        set { if (cachedWidget != null) cachedWidget.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }
}
