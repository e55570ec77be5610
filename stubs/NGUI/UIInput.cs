// Stand-in for NGUI's UIInput: keeps the typed value and shows it on its label (the default text when empty);
// a changed value runs onChange, an OnSubmit message or Submit() runs onSubmit, each with UIInput.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";
    [SerializeField] bool mInitDone = false;

    public string value
    {
        get
        {
            Init();
            return mValue;
        }
        set
        {
            Init();
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            ExecuteOnChange();
        }
    }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (label == null) label = GetComponentInChildren<UILabel>();
        // NGUI's UIInput does not create a missing label; this stub adds a child UILabel named
        // Label.
        if (label == null)
        {
            label = NGUITools.AddChild<UILabel>(gameObject);
            label.name = "Label";
        }
        if (string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }

    void ExecuteOnChange()
    {
        if (current != null || !EventDelegate.IsValid(onChange)) return;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = null;
        }
    }

    public void Submit()
    {
        if (current != null) return;
        current = this;
        try
        {
            EventDelegate.Execute(onSubmit);
        }
        finally
        {
            current = null;
        }
    }

    void OnSubmit()
    {
        if (enabled) Submit();
    }
}
