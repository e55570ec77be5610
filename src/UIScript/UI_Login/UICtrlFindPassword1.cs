/*
 * First step of password recovery: the user requests an SMS code for a phone number, then submits
 * the phone number and code through UserData for verification. Update runs on every frame and
 * turns the code button into a countdown until UserData.NextTime, enabling it again once that time
 * has passed.
 */
using UnityEngine;

namespace E
{
	[UICtrlBase]
	public class UICtrlFindPassword1 : UICtrlViewRelateBase<UIViewFindPassword1> {
        public UICtrlFindPassword1() { }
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
            _cachedView.uiCtrl = this;
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // The remaining time is truncated to whole seconds. For example, 59.7 seconds left
            // shows 59, and 0.4 left gives 0, which enables the button again.
            int time = (int)(AppManager.Instance.UserData.NextTime - Time.realtimeSinceStartup);
            if (time > 0)
            {
                _cachedView.CodeButton.ButtonEnable = false;
                // Shows the remaining seconds followed by the wait text.
                _cachedView.CodeButton.ContexLabel.text = time + "后重新获得";
            }
            else
            {
                _cachedView.CodeButton.ButtonEnable = true;
                _cachedView.CodeButton.ContexLabel.text = "获取验证码";
            }
        }

        public void OnSendSNSMsgHandler()
        {
            string PhoneNo = _cachedView.PhoneNoInput.value;
            if (!string.IsNullOrEmpty(PhoneNo))
            {
                // The countdown is reset before sending, so the button disables on the next frame.
                // An empty phone number does nothing and shows no message.
                AppManager.Instance.UserData.ResetSnsCodeTime();
                HttpNetworkManager.Instance.SendChangePassWordPhoneCode(PhoneNo);
            }
        }
        public void OnSubmit()
        {
            // Both the phone number and the code must be non-empty; otherwise the submit is
            // ignored without a message.
            if (!string.IsNullOrEmpty(_cachedView.PhoneNoInput.value) && !string.IsNullOrEmpty(_cachedView.CodeInput.value))
            {
                AppManager.Instance.UserData.SendVerificationSnsCodeRequest(_cachedView.PhoneNoInput.value, _cachedView.CodeInput.value);
            }
        }
        public void OnReturnHandler()
        {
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
