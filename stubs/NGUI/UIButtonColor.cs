// Stand-in for NGUI's UIButtonColor: tints the target widget with the normal, pressed or disabled color of the button's state.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    [SerializeField] Color mDefaultColor = Color.white;
    [SerializeField] bool mDefaultColorSet = false;
    [System.NonSerialized] protected State mState = State.Normal;

    /// <summary>Color of the target widget in the normal state (read from the widget until one is set).</summary>
    public Color defaultColor
    {
        get
        {
            if (!mDefaultColorSet)
            {
                UIWidget w = targetWidget;
                if (w != null) return w.color;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColorSet = true;
            mDefaultColor = value;
            SetState(mState, true);
        }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    protected UIWidget targetWidget
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            return go.GetComponent<UIWidget>();
        }
    }

    /// <summary>
    /// The instant argument is ignored: the new color is set at once, whereas NGUI's UIButtonColor
    /// fades to it with a TweenColor over its duration unless instant is true.
    /// </summary>
    public virtual void SetState(State st, bool instant)
    {
        if (!mDefaultColorSet)
        {
            UIWidget w0 = targetWidget;
            if (w0 != null) mDefaultColor = w0.color;
            mDefaultColorSet = true;
        }
        mState = st;
        UIWidget w = targetWidget;
        if (w == null) return;
        switch (st)
        {
            case State.Hover: w.color = hover; break;
            case State.Pressed: w.color = pressed; break;
            case State.Disabled: w.color = disabledColor; break;
            default: w.color = mDefaultColor; break;
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        SetState(isPressed ? State.Pressed : State.Normal, false);
    }
}
