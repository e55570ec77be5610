/*
 * A registration form with an SMS verification-code button. While the panel is open, Update turns
 * UserData.NextTime into the seconds remaining each frame and keeps the code button disabled until
 * they run out. OnSendSNSMsgHandler resets that timer and requests a code for the entered phone
 * number. OnSubmit builds a PK_CS_Register from the four inputs, sends it and opens a loading tip,
 * which closeLoading removes when the response callback runs. Returning opens the main tag page
 * and then the login panel.
 */
namespace E
{
    using UnityEngine;

    /// <summary>
    /// 注册页面
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlRegister : UICtrlViewRelateBase<UIViewRegister>
    {
        public UICtrlRegister()
        {

        }
        public override void Awake()
        {
            this.SetAnimInfoHomePageChildPageNew();
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            return true;
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
                return false;

            _cachedView.uiCtrl = this;
            // Attaches the panel under UserManager's UI transform, like the other user-info pages.
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }
        public override void Update()
        {
            base.Update();
            if (!this._isInit || !this._isOpen)
                return;
            // The int cast truncates toward zero: NextTime 60.0 at realtime 2.7 gives 57. Once
            // less than one second is left the value is 0, and the button is enabled again.
            int time = (int)(AppManager.Instance.UserData.NextTime - Time.realtimeSinceStartup);
            if (time > 0)
            {
                this._cachedView.CodeButton.ButtonEnable = false;
                // The label shows the remaining seconds followed by fixed text and is rewritten
                // every frame.
                this._cachedView.CodeButton.ContexLabel.text = time + "后重新获得";
            }
            else
            {
                this._cachedView.CodeButton.ButtonEnable = true;
                this._cachedView.CodeButton.ContexLabel.text = "获取验证码";
            }


        }

        public void OnSendSNSMsgHandler()
        {
            string phoneNo = _cachedView.PhoneNoInput.value;
            // An empty phone field neither resets the timer nor sends a request.
            if (!string.IsNullOrEmpty(phoneNo))
            {
                AppManager.Instance.UserData.ResetSnsCodeTime();
                HttpNetworkManager.Instance.SendGetPhoneCode(phoneNo);
            }

        }
        public void OnSubmit()
        {
            string phoneNo = _cachedView.PhoneNoInput.value;
            string username = _cachedView.UsernameInput.value;
            string pwd = _cachedView.PasswordInput.value;
            string txt = _cachedView.CodeInput.value;
            PK_CS_Register reg = new PK_CS_Register();
            reg.Code = txt;
            reg.Password = pwd;
            reg.PhoneNo = phoneNo;
            reg.Username = username;
            // closeLoading runs as the response callback, closing the loading tip opened just
            // after sending.
            reg.MsgBackAction = closeLoading;
            HttpNetworkManager.Instance.SendHttpRequest(reg);
            UITipsManager.Instance.OpenLoading("提交中...");
        }

        public void closeLoading()
        {
            // Closes the UICtrlJiaZaiTips panel by type.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }
        /// <summary>
        /// 返回到登录页面
        /// </summary>
        public void OnReturnHandler()
        {
            // Opens UICtrlMainTag through GUIManager before UserManager opens the login panel.
            GUIManager.Instance.OpenUI<UICtrlMainTag>(null, false);
            UserManager.Instance.OpenLoginPanel();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Back gestures go back to login only while the page is open.
            if (_isOpen)
                this.OnReturnHandler();
        }
    }
}
