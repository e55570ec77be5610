/*
 * Base for item controllers. Init loads a prefab named after the concrete class directly from the
 * UI prefab root, instantiates it under a given parent at a local position with unit scale, and
 * keeps its UIItemBase view. Destroy removes that view's GameObject.
 */
using System;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 所有UI条目代理的基类,规范条目类的一些接口,
    /// 条目是指多个立即类似的相给于一个或者多个父类的界面元素
    /// 注: 所有的Item类都只处理Item对应界面View中定义的gameObject或者component引用产生的逻辑
    /// 一般继承自该类的简单的Item类都不会维持一个界面元素作为父类,因为这样会增加很多外部引用,且UI的依赖操作很难实现
    /// 我们只需要简单的把相应的gameObject抛出来即可
    /// </summary>
    [Serializable]
    public class BaseUICtrlItem
    {
        protected int _uiType = UIConstDefine.UIPANEL_HALL_LEVEL_CHILD;
        protected UIItemBase _uiView;
        protected bool _isInit;
        /// <summary>
        /// 游戏中对象的名称
        /// </summary>
        [SerializeField]
        protected string _name;
        [SerializeField]
        protected Transform _uiTrans;

        public Transform UITrans
        {
            get { return _uiTrans; }
        }

        #region Interface function

        /// <summary>
        /// 必须确保parent不为空,框架会共享这个初始化流程
        /// </summary>
        public virtual bool Init(Transform parent, Vector3 pos)
        {
            string className = this.GetType().Name;
            // Unlike UICtrlBase.Init there is no package sub-path: a class named ItemCtrl loads
            // from UIViewPrefabRootPath + "ItemCtrl".
            GameObject prefabObj = Resources.Load<GameObject>(GUIManager.UIViewPrefabRootPath + className);

            if (prefabObj == null)
            {
                Debug.LogError(string.Format("UI Prefab:{0} Load Failed", className));
                return false;
            }
            var go = GameObject.Instantiate(prefabObj) as GameObject;
            _uiTrans = go.transform;
            // The parent is set first, so the position and scale that follow are local to it.
            GUITools.SetParent(_uiTrans, parent);
            _uiTrans.localPosition = pos;
            _uiTrans.localScale = Vector3.one;
            _uiTrans.name = className;
            _name = className;
            _uiView = go.GetComponent<UIItemBase>();
            // _isInit becomes true only when the prefab root has a UIItemBase.
            if (_uiView == null)
            {
                Debug.LogError(string.Format("UI Prefab:{0} has no component of UIItemBase", className));
                return false;
            }
            _isInit = true;
            return true;
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// 限定高度,与界面的LimitHeight相同
        /// </summary>
        public virtual void LimitHeight(UILabel label, int height = 0)
        {
            // UICtrlBase.LimitHeight uses no instance state, so a temporary controller gives the
            // same result as any screen's.
            new UICtrlBase().LimitHeight(label, height);
        }

        /// <summary>
        /// Empty here. UICtrlViewItemBase declares its own AddDepth, which passes the offset to its
        /// view.
        /// </summary>
        public virtual void AddDepth(int depthOffset)
        {
        }

        public virtual void Destroy()
        {
            if (_uiView != null)
            {
                UnityEngine.Object.Destroy(_uiView.gameObject);
            }
        }
        #endregion
    }

}
