/*
 * Controls the second login panel, which also shows the main tab bar, whose tab images can be
 * replaced by downloaded art. UpdateMaintagTexture runs on Open and on the "UpdateMaintagTexture"
 * event. It loads custom images for each tab and hides that tab's built-in sprite once loading
 * completes. Each tab button closes this panel and the embedded web view, sets
 * GUIManager.CanMacPos, switches UICtrlMainTag to that tab and closes all front UI; the message
 * tab also swaps the bar and message managers. Login mirrors UICtrlLogin but passes true to
 * SendLoginRequest.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlLogin2 : UICtrlViewRelateBase<UIViewLogin2>
    {
        #region Awake
        public UICtrlLogin2()
        {

        }

        public override void Awake()
        {
            // Registered in Awake so image updates that arrive later re-run the tab setup, though
            // the guard inside ignores them while the panel is closed.
            AddListener("UpdateMaintagTexture", UpdateMaintagTexture);
        }
        #endregion
        #region OverrideMethod
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // Open applies the images directly because events received while the panel was closed
            // were ignored.
            UpdateMaintagTexture();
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
        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        #endregion
        #region onlick
        public void OnSubmit()
        {
            SaveUidPhone();
            string phoneNum = _cachedView.PhoneInput.value;
            string mpwd = _cachedView.PasswordInput.value;
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            HttpNetworkManager.Instance.SendLoginRequest(phoneNum, mpwd, true);
        }
        public void SaveUidPhone()
        {
            // Same id rule as the first login panel: an empty phone returns early, and identifiers
            // over 20 characters are cut to the part from index 18.
            if (_cachedView.PhoneInput.value == null || _cachedView.PhoneInput.value == string.Empty)
                return;
            string phone = "";
            if (SystemInfo.deviceUniqueIdentifier.Length > 20)
            {
                phone = SystemInfo.deviceUniqueIdentifier.Substring(18, (SystemInfo.deviceUniqueIdentifier.Length - 18))
                + _cachedView.PhoneInput.value;
            }
            else
            {
                phone = SystemInfo.deviceUniqueIdentifier + _cachedView.PhoneInput.value;
            }
            LocalCacheManager.SaveLocalInfo("UUIDPHone", phone);
            HttpNetworkManager.Instance.Uid = phone;
        }

        //初始化主标签纹理图
        public void UpdateMaintagTexture()
        {
            // Both flags must be set because the method touches view objects and can be triggered
            // by the event at any time. For each tab, when both the normal and url names equal
            // string.Empty, the built-in sprite is shown. Otherwise the normal name is loaded into
            // the view's material slot and the sprite is hidden in the completion callback, so it
            // stays visible until loading finishes. A null name does not equal string.Empty and
            // takes the loading branch.
            if (!_isInit || !_isOpen)
                return;
            //行情
            if (AppManager.Instance.UpdateImage.shouyeNormal == string.Empty && AppManager.Instance.UpdateImage.shouyeUrl == string.Empty)
                _cachedView.hangqingSprite.gameObject.SetActive(true);
            else
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.shouyeNormal, _cachedView.hangqingNormal,
                    () => { _cachedView.hangqingSprite.gameObject.SetActive(false); });
            //模拟盈利
            if (AppManager.Instance.UpdateImage.selfNormal == string.Empty && AppManager.Instance.UpdateImage.selfUrl == string.Empty)
                _cachedView.selfSprite.gameObject.SetActive(true);
            else
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.selfNormal, _cachedView.selfNormal,
                    () => { _cachedView.selfSprite.gameObject.SetActive(false); });
            //资讯
            if (AppManager.Instance.UpdateImage.gonggaoNormal == string.Empty && AppManager.Instance.UpdateImage.gonggaoUrl == string.Empty)
                _cachedView.zixunSprite.gameObject.SetActive(true);
            else
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.gonggaoNormal, _cachedView.zixunNormal,
                    () => { _cachedView.zixunSprite.gameObject.SetActive(false); });

            //消息
            if (AppManager.Instance.UpdateImage.messageNormal == string.Empty && AppManager.Instance.UpdateImage.messageUrl == string.Empty)
                _cachedView.messageSprite.gameObject.SetActive(true);
            else
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.messageNormal, _cachedView.normalMessageNormal,
                    () => { _cachedView.messageSprite.gameObject.SetActive(false); });

            //我
            if (AppManager.Instance.UpdateImage.mineNormal == string.Empty && AppManager.Instance.UpdateImage.mineUrl == string.Empty)
                _cachedView.mineSprite.gameObject.SetActive(true);
            else
            {
                // The mine tab loads textures instead of materials. Both the normal and url images
                // are requested into mineTexture, and only the first request's callback hides the
                // built-in sprite.
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.mineNormal, _cachedView.mineTexture,
                    () => { _cachedView.mineSprite.gameObject.SetActive(false); });
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.mineUrl, _cachedView.mineTexture);
            }
        }

        /// <summary>
        /// Closes this panel before switching tabs. CanMacPos is false for this tab and the quote
        /// tab, and true for the news and message tabs.
        /// </summary>
        public void OnSelfOptionClickHandler()
        { 
            GUIFrontUIManager.Instance.CloseUI(this);
            ShareManager.Instance.CloseUniWeb();
            GUIManager.Instance.CanMacPos = false;
            UICtrlMainTag.Instance.OnSimulationProfit();
            GUIFrontUIManager.Instance.CloseAllUI();         
        }
        public void OnHangqingClickHandler()
        {          
            GUIFrontUIManager.Instance.CloseUI(this);
            ShareManager.Instance.CloseUniWeb();
            GUIManager.Instance.CanMacPos = false;
            UICtrlMainTag.Instance.OnHangqingClickHandler();
            GUIFrontUIManager.Instance.CloseAllUI(); 
        }
        public void OnZixunClickHandler()
        {        
            GUIFrontUIManager.Instance.CloseUI(this);
            ShareManager.Instance.CloseUniWeb();
            GUIManager.Instance.CanMacPos = true;
            UICtrlMainTag.Instance.OnZixunClickHandler();
            GUIFrontUIManager.Instance.CloseAllUI(); 
        }
        /// <summary>
        /// Here CloseAllUI runs before the switch, so the dynamic button panel opened at the end is
        /// not closed by it.
        /// </summary>
        public void OnMessageClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this);
            ShareManager.Instance.CloseUniWeb();
            GUIManager.Instance.CanMacPos = true;
            GUIFrontUIManager.Instance.CloseAllUI();
            //选择返回到哪个页面
            UICtrlMainTag.Instance.OnMessageClickHandler();
            // Chooses by the dynamic button's current tag: Bar shows the bar manager and jumps to
            // the bar, and Message shows the dynamic-list manager. Any other tag leaves both
            // managers as they are.
            if (UICtrlDynamicButton.Instance.IndexTag == EMainTag.Bar)
            {
                GUIManager.Instance.CloseUI<DongtaiManager>(false);
                GUIManager.Instance.OpenUI<UICtrlVelleNoPostBarManager>(null, true);
                UICtrlVelleNoPostBarManager.Instance.OnClickGoToBar();
            }
            else if (UICtrlDynamicButton.Instance.IndexTag == EMainTag.Message)
            {   
                GUIManager.Instance.CloseUI<UICtrlVelleNoPostBarManager>(false);
                GUIManager.Instance.OpenUI<DongtaiManager>(null, true);
            }              
            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>();
        }
        /// <summary>
        /// Registration here opens UICtrlRegister2 directly instead of going through UserManager.
        /// </summary>
        public void OnRegisterClickHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlRegister2>();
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

        /// <summary>
        /// On the back key, runs the base handling and then ShareManager's home-press handling.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();

        }
        public void OnAboutHBClickHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlAboutHB>();
        }
      
    }
}
