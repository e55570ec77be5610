/*
 * Image button whose sprite follows its state. UpdateState runs on Start and whenever IsSelect or
 * ButtonEnable is set. When NeedFitCollider is on, Start and each Text change refit the
 * BoxCollider to the bounds of all child widgets. An enabled click stores the button in the static
 * CurClick and sends FunctionName to MessageTarget with the button as its argument.
 */
using UnityEngine;

/// <summary>
/// 图片按钮: 普通/选中/不可用三种状态的图片,带文字,可自动适配碰撞盒
/// </summary>
public class EasyImageButton : MonoBehaviour
{
    /// <summary>
    /// 最近一次被点击的按钮
    /// </summary>
    public static EasyImageButton CurClick;

    /// <summary>
    /// 按钮Id(按钮组中区分按钮)
    /// </summary>
    public int ButtonId;

    public UISprite ImageSprite;
    public UILabel ContexLabel;

    public string NormalSpriteName;
    public string SelectSpriteName;
    public string DisableSpriteName;

    /// <summary>
    /// 是否按图片和文字的范围自动设置碰撞盒
    /// </summary>
    public bool NeedFitCollider = true;
    /// <summary>
    /// Only Center moves the collider center in FitCollider; any other value keeps the old center
    /// and changes only the size.
    /// </summary>
    public ButtonColliderPivot ColliderPivot = ButtonColliderPivot.Center;

    /// <summary>
    /// 点击消息的接收对象和方法名
    /// </summary>
    public GameObject MessageTarget;
    public string FunctionName;

    [SerializeField]
    private bool _isSelect;
    [SerializeField]
    private bool _buttonEnable = true;

    private Transform _cachedTransform;

    public Transform CachedTransform
    {
        get
        {
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    public bool IsSelect
    {
        get { return _isSelect; }
        set
        {
            _isSelect = value;
            UpdateState();
        }
    }

    /// <summary>
    /// 是否可点击,不可点击时关闭碰撞盒并显示不可用图片
    /// </summary>
    public bool ButtonEnable
    {
        get { return _buttonEnable; }
        set
        {
            _buttonEnable = value;
            // Disabling also turns off the BoxCollider so NGUI stops delivering clicks; OnClick
            // still checks _buttonEnable itself.
            BoxCollider box = GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = value;
            }
            UpdateState();
        }
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public string Text
    {
        get { return ContexLabel != null ? ContexLabel.text : string.Empty; }
        set
        {
            // Without a label the text is dropped and the collider is not refit.
            if (ContexLabel == null)
            {
                return;
            }
            ContexLabel.text = value;
            if (NeedFitCollider)
            {
                FitCollider();
            }
        }
    }

    void Start()
    {
        UpdateState();
        if (NeedFitCollider)
        {
            FitCollider();
        }
    }

    void OnClick()
    {
        if (!_buttonEnable)
        {
            return;
        }
        CurClick = this;
        if (MessageTarget != null && !string.IsNullOrEmpty(FunctionName))
        {
            MessageTarget.SendMessage(FunctionName, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void UpdateState()
    {
        if (ImageSprite == null)
        {
            return;
        }
        string spriteName = NormalSpriteName;
        // Disabled wins over selected, so a disabled selected button shows DisableSpriteName; an
        // empty name falls through to the next choice.
        if (!_buttonEnable && !string.IsNullOrEmpty(DisableSpriteName))
        {
            spriteName = DisableSpriteName;
        }
        else if (_isSelect && !string.IsNullOrEmpty(SelectSpriteName))
        {
            spriteName = SelectSpriteName;
        }
        // If every candidate name is empty, the sprite keeps its current name.
        if (!string.IsNullOrEmpty(spriteName))
        {
            ImageSprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// 碰撞盒覆盖按钮下所有控件
    /// </summary>
    private void FitCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null)
        {
            return;
        }
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(CachedTransform, CachedTransform);
        Vector3 size = bounds.size;
        // The z extent is zeroed, giving a flat box in the widget plane.
        size.z = 0;
        box.size = size;
        if (ColliderPivot == ButtonColliderPivot.Center)
        {
            // Only x and y follow the widget bounds; the collider keeps its own z center.
            box.center = new Vector3(bounds.center.x, bounds.center.y, box.center.z);
        }
    }
}
