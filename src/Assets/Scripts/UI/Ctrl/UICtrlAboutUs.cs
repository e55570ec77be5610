/*
 * Runs a child page of the home page that only shows content and closes itself. The return button,
 * a left swipe and the Android back key all end in OnReturnClickHandler, which asks
 * GUIFrontUIManager to close this panel.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlAboutUs : UICtrlViewRelateBase<UIViewAboutUs>
    {
        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            return true;
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }
        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this);
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Swipes and back presses are ignored while the panel is closed, so a closed panel
            // never asks to be closed again.
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
    }
}
