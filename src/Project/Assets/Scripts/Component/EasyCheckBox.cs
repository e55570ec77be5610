/*
 * Check box that flips IsSelect on each click NGUI sends; nothing here draws that state or reads
 * ColliderInit.
 */
using UnityEngine;

/// <summary>
/// 复选框,点击切换选中,GUITools按文字重新计算它的碰撞盒
/// </summary>
public class EasyCheckBox : MonoBehaviour
{
    /// <summary>
    /// 碰撞盒已按文字重新计算过
    /// </summary>
    public bool ColliderInit;

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsSelect;

    private Transform _cachedTransform;

    public Transform CachedTransform
    {
        get
        {
            // Caches transform on first access so later reads skip the lookup.
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    void OnClick()
    {
        IsSelect = !IsSelect;
    }
}
