/*
 * Typed item controller. After the shared Init it keeps the view cast to T, destroys any UIPanel
 * on the item's root, and exposes visibility and depth offsets through that cached view. Destroy
 * and AddDepth are declared anew rather than overriding, so these versions run only when called
 * through this type.
 */
using System;
using UnityEngine;

namespace E
{

    /// <summary>
    /// 对于复合的相似UI,如果仅仅覆盖少数几部分UI元素,则一般继承自BaseUICtrlItem
    /// 如果是继承自界面的UI那么需要作为单独界面进行创建,显示,销毁的操作,效率较低
    /// 所有有界面效果的Item基类
    /// 比较合理的实现就是它的界面必须拥有一个含有一个对象类型的public引用
    /// </summary>
    [Serializable]
    public class UICtrlViewItemBase<T> : BaseUICtrlItem where T : UIItemBase
    {
        protected T _cachedView;

        public bool Visible
        {
            set
            {
                // Before Init has created the transform, setting Visible does nothing.
                if (_uiTrans != null)
                {
                    _uiTrans.gameObject.SetActive(value);
                }
            }
        }

        #region Interface function

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            // An explicit cast, so a view component of another UIItemBase type throws
            // InvalidCastException instead of giving null.
            _cachedView = (T)_uiView;
            if (_cachedView == null)
            {
                TKLog.Log("_uiView in " + GetType() + " is null!");
                return false;
            }

            // The item's own panel is removed, so the item does not bring a separate UIPanel into
            // the screen it is placed in.
            UIPanel uiPanel = _cachedView.GetComponent<UIPanel>();
            if (uiPanel != null)
            {
                UnityEngine.Object.Destroy(uiPanel);
            }
            return true;
        }

        /// <summary>
        /// 一些深度的修改
        /// </summary>
        public void AddDepth(int depthOffset)
        {
            // Does nothing before a successful Init; after that, the view applies the offset.
            if (_cachedView != null)
            {
                _cachedView.AddDepth(depthOffset); 
            }
        }

        /// <summary>
        /// Hides the base Destroy instead of overriding it. It destroys the same GameObject the
        /// base method would, since _cachedView is _uiView cast to T.
        /// </summary>
        public virtual void Destroy()
        {
            if (_cachedView != null)
            {
                UnityEngine.Object.Destroy(_cachedView.gameObject);
            }
        }
        #endregion
    }	
}
