/*
 * Controls the personal profit panel. It exposes a lazily found Instance and hooks the view back
 * to itself in Init. Return, left swipe and Android back all close this panel and the UICtrlProfit
 * panel, then set UICtrlProfit's ShowTitle.
 */
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlMySelfProfitPanel : UICtrlViewRelateBase<UIViewMySelfprofitPanel>
    {
        
        private static UICtrlMySelfProfitPanel _instance;


        /// <summary>
        /// Looks the panel up through GUIManager while no instance is cached. It keeps asking on
        /// each access until a non-null instance comes back.
        /// </summary>
        public static  UICtrlMySelfProfitPanel Instance
        {
            get
            {
                UICtrlMySelfProfitPanel tempIns = _instance == null ? GUIManager.Instance.GetUI<UICtrlMySelfProfitPanel>() : _instance;
                _instance = tempIns;
                return _instance;
            }
        }

        public UICtrlMySelfProfitPanel()
        {
            
        }

        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// This override is empty and does not call base.Destroy.
        /// </summary>
        public override void Destroy()
        {
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
          
            return true;
        }
        public override bool Init()
        {
            if (!base.Init()) return false;

            _cachedView.uictrl = this;
            return true;
        }

        /// <summary>
        /// Both panels close before ShowTitle is set on UICtrlProfit's instance.
        /// </summary>
        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlMySelfProfitPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlProfit>(false);
            UICtrlProfit.Instance.ShowTitle = true;
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
    }
}
