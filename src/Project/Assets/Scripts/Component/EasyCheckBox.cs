using UnityEngine;

/// <summary>
/// 复选框: 点击切换选中,选中时显示勾选标记
/// </summary>
public class EasyCheckBox : MonoBehaviour
{
    /// <summary>
    /// 选中标记
    /// </summary>
    public GameObject CheckMark;

    /// <summary>
    /// 碰撞盒是否已设置好(外部按文字重新计算过),否则启动时按自身控件范围设置
    /// </summary>
    public bool ColliderInit;

    [SerializeField]
    private bool _isChecked;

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

    public bool IsChecked
    {
        get { return _isChecked; }
        set
        {
            _isChecked = value;
            if (CheckMark != null)
            {
                CheckMark.SetActive(_isChecked);
            }
        }
    }

    void Start()
    {
        IsChecked = _isChecked;
        if (!ColliderInit)
        {
            BoxCollider box = GetComponent<BoxCollider>();
            if (box != null)
            {
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(CachedTransform, CachedTransform);
                Vector3 size = bounds.size;
                size.z = 0;
                box.size = size;
                box.center = new Vector3(bounds.center.x, bounds.center.y, box.center.z);
                ColliderInit = true;
            }
        }
    }

    void OnClick()
    {
        IsChecked = !_isChecked;
    }
}
