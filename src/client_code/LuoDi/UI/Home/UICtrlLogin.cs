/*
 * Controls the phone-and-password login panel. Opening it closes the embedded web view and the
 * other front panels. Submitting stores an id built from the device identifier and phone number,
 * then sends the login request while a loading tip is shown. The other buttons hand off to
 * UserManager or open panels for registration, about pages, feedback and password recovery.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlLogin : UICtrlViewRelateBase<UIViewLogin>
    {
        #region Awake
        public UICtrlLogin()
        {

        }

        public override void Awake()
        {
        
        }
        #endregion
        #region OverrideMethod
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // Other panels are closed only after base.Open succeeds, so a refused open leaves them
            // as they are.
            CloseOtherPanel();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            return true;
        }
        #endregion
        #region Init

        public override void Destroy()
        {       
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
                return false;

            _cachedView.uiCtrl = this;
            // Init places the panel under UserManager's UI root before any Open runs.
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }
        void CloseOtherPanel()
        {
            ShareManager.Instance.CloseUniWeb();
            // Closes each panel listed in OpenList, then closes several panel types by name
            // whether or not they appear in that list.
            for (int i = 0; i < GUIFrontUIManager.Instance.OpenList.Count; i++)
            {
                GUIFrontUIManager.Instance.CloseUI(GUIFrontUIManager.Instance.OpenList[i], false);
            }
            GUIFrontUIManager.Instance.CloseUI<UICtrlOtherUserInfo>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlAddPreWarning>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsMarket>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlInformationCommentPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlGetCommentPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlCommonTips>(false);
        }

        #endregion
        #region onlick
        public void OnSubmit()
        {
            // SaveUidPhone runs first, so Uid is already updated when SendLoginRequest is called.
            SaveUidPhone();
            string phoneNum = _cachedView.PhoneNoInput.value;
            string mpwd = _cachedView.PasswordInput.value;
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            // The last argument is false here and true in the second login panel.
            HttpNetworkManager.Instance.SendLoginRequest(phoneNum, mpwd, false);
        }
        public void SaveUidPhone()
        {
            // An empty phone field leaves the saved value and Uid unchanged.
            if (_cachedView.PhoneNoInput.value == null || _cachedView.PhoneNoInput.value == string.Empty)
                return;
            string phone = "";
            // Identifiers longer than 20 characters keep only the part from index 18 on. For
            // example, a 32-character identifier gives its last 14 characters followed by the
            // phone number, while one of 20 or fewer characters is used whole.
            if (SystemInfo.deviceUniqueIdentifier.Length > 20)
            {
                phone = SystemInfo.deviceUniqueIdentifier.Substring(18, (SystemInfo.deviceUniqueIdentifier.Length - 18))
                + _cachedView.PhoneNoInput.value;
            }
            else
            {
                phone = SystemInfo.deviceUniqueIdentifier + _cachedView.PhoneNoInput.value;
            }
            LocalCacheManager.SaveLocalInfo("UUIDPHone", phone);
            HttpNetworkManager.Instance.Uid = phone;
        }
        public void OnRegisterClickHandler()
        {
            UserManager.Instance.OpenRegisterPanel();
        }

        public void OnAboutUsClickHanlder()
        {
            UserManager.Instance.OpenAboutUsPanel();
        }

        public void OnSendCommentClickHandler()
        {
            UserManager.Instance.OpenProposalPanel();
        }

        public void OnForgetPasswordHandler()
        {
            UserManager.Instance.OpenFindPasswordPanel();
        }
        void Clear()
        {
            _cachedView.PasswordInput.value = string.Empty;
        }

        #endregion

        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            // Runs the base back-key handling, then ShareManager's home-press handling.
            ShareManager.Instance.AndroidHomePress();

        }
        public void OnAboutHBClickHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlAboutHB>();
        }
    }
}
