/*
 * Second step of password recovery: the new password is entered twice and, once both entries are
 * present and equal, sent through UserData.SendChangePasswordRequest.
 */
using UnityEngine;

namespace E
{
	[UICtrlBase]
	public class UICtrlFindPassword2 : UICtrlViewRelateBase<UIViewFindPassword2> {
        public UICtrlFindPassword2() { }
        public override void Awake()
        {
			SetAnimInfoHomePageChildPageNew ();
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

            _cachedView.uiCtrl = this;
            return true;
        }
        public void OnSubmit()
        {
            string password = _cachedView.PasswordInput1.value;
            string password1 = _cachedView.PasswordInput2.value;

            // The emptiness check runs first, so a blank field gets the empty-password message
            // rather than the mismatch message.
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(password1))
            {
                UITipsManager.Instance.ShowMsg("密码不能为空");
                return;
            }

            // string.Equals compares ordinally, so the two entries must match exactly, including
            // case.
            if (!password.Equals(password1))
            {
                UITipsManager.Instance.ShowMsg("两次密码不一致");
                return;
            }
            // Both values are sent, and they are equal at this point.
            AppManager.Instance.UserData.SendChangePasswordRequest(password, password1);
        }
        public void OnReturnHandler()
        {
            // Closing is ignored unless the panel is initialised and open.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            GUIFrontUIManager.Instance.CloseUI(this);
        }


        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnHandler();
            }
        }
	}
}
