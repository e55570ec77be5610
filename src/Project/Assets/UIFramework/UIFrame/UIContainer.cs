/*
 * Abstract MonoBehaviour base that stores its Transform in Awake; CachedTransform fills the cache
 * itself if it is read before Awake runs.
 */
using UnityEngine;

/// <summary>
/// UI容器基类
/// </summary>
public abstract class UIContainer: MonoBehaviour
{
    protected Transform _cachedTransform;

    public virtual Transform CachedTransform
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

    /// <summary>
    /// Subclasses that override Awake should call base.Awake to fill the cache early.
    /// </summary>
    protected virtual void Awake()
    {
        _cachedTransform = transform;
    }


}
