// Stand-in for NGUI's UIButton: on an OnClick message, when enabled, runs its onClick delegates with UIButton.current set;
// switches the target sprite and color with its enabled state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;

    /// <summary>Enabled and, when it has a collider, the collider enabled too (a disabled button cannot be hit).</summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                UISprite sp = targetSprite;
                if (sp != null) return sp.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal || mState == State.Hover)
            {
                UISprite sp = targetSprite;
                if (sp != null) sp.spriteName = value;
            }
        }
    }

    UISprite targetSprite
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            return go.GetComponent<UISprite>();
        }
    }

    public override void SetState(State st, bool instant)
    {
        UISprite sp = targetSprite;
        if (sp != null && mNormalSprite == null) mNormalSprite = sp.spriteName;
        base.SetState(st, instant);
        if (sp == null) return;
        if (st != State.Disabled && mNormalSprite != null) sp.spriteName = mNormalSprite;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}
