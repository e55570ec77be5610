/*
 * Drives the user centre: it keeps which sub page is shown and swaps sub pages through GUIManager.
 * Sub pages reach it through the lazily fetched Instance to move between pages. Front pages such
 * as about-us or coin details open over it through GUIFrontUIManager. It also holds shared
 * navigation state that other panels read when they open: the other user's id, the ask type, the
 * list kind and the memo return action. Swipe and Android back events received while it is open
 * are forwarded to whichever sub page it opened last.
 */
using UnityEngine;
using LitJson;
namespace E
{
    [UICtrlBase]
    public class UserManager : UICtrlViewRelateBase<UIViewUserManager>
    {
        private static UserManager _instance;
        /// <summary>
        /// Fetched from GUIManager on first use and then cached; it is never cleared here.
        /// </summary>
        public static UserManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UserManager>();
                }
                return _instance;
            }
        }
        private ReturnMyMemoPanelType _returnMemoPanelType;
        /// <summary>
        /// Set by memo panels to record the last memo action; UICtrlAddMemoPanel reads it to pick
        /// its success message.
        /// </summary>
        public ReturnMyMemoPanelType ReturnMemoPanelType
        {
            get { return _returnMemoPanelType; }
            set { _returnMemoPanelType = value; }
        }
        public bool openByUserPanel = false;
        /// <summary>
        /// True when a user or list page was reopened by a return step rather than opened fresh, so
        /// the opened page can tell the two apart.
        /// </summary>
        public bool OpenByReturn { get; private set; }

        /// <summary>
        /// Last sub page returned by OpenSubPanel. It is the target of forwarded swipe and back
        /// events, and it is not cleared when that page closes.
        /// </summary>
        public UICtrlBase _curOpenPanel;
        public override void Awake()
        {
            base.Awake();
            Messenger.AddListener("OnUserLogin", OnUserLogin);
            Messenger.AddListener("OnUserLogout", OnUserLogout);
            AddListener("OnCheckPasswordSuccess", OnCheckPasswordSuccess);
        }
        EInterlocutionInfo _myAsk;
        public EInterlocutionInfo MyAsk
        {
            get { return _myAsk; }
            set { _myAsk = value; }
        }
        AskType _asktype;
        public AskType Asktype
        {
            get { return _asktype; }
            set { _asktype = value; }
        }
        DashangType _dashangType;
        public DashangType DashangType
        {
            get { return _dashangType; }
            set { _dashangType = value; }
        }
        /// <summary>
        /// Sub page shown now. None means the next Open picks one from the login state.
        /// </summary>
        private EUserPanel _curPanel = EUserPanel.None;
        public EUserPanel CurPanel { get { return _curPanel; } }
        private int _otherUserid = 0;
        public int OtherUserid { get { return _otherUserid; } }
        private string _otherUserName;
        public string OtherUserName
        {
            get { return _otherUserName; }
            set { _otherUserName = value; }
        }
        private bool _isReturnMemolist;
        public bool IsReturnMemolist
        {
            get { return _isReturnMemolist; }
            set { _isReturnMemolist = value; }
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Only an unset page is chosen here, so reopening the user centre shows the page that
            // was active when it closed.
            if (_curPanel == EUserPanel.None)
            {
                if (AppManager.Instance.UserData.IsLogin)
                {
                    ChangePanel(EUserPanel.UserInfo);
                }
                else
                {
                    ChangePanel(EUserPanel.Login);
                }
            }
            // Listeners are added on every open and removed in Close, so they are active only
            // while this panel is open.
            AddListener("SwipeRightEvent", SwipeLeftEvent);
            AddListener("AndroidReturnEvent", AndroidReturnEvent);
            AppManager.Instance.UserData.SendGetUserInfo();
            AppManager.Instance.UserData.SendGetSmallAdvInfoRequest(ESmallAdvType.MyActivity);
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            RemoveListener("SwipeRightEvent", SwipeLeftEvent);
            RemoveListener("AndroidReturnEvent", AndroidReturnEvent);
            return true;
        }
        /// <summary>
        /// Forgets the current sub page and closes login, so the next Open chooses UserInfo or
        /// Login again.
        /// </summary>
        public void UpdateCurPanel()
        {
            _curPanel = EUserPanel.None;
            GUIManager.Instance.CloseUI<UICtrlLogin>();
        }

        public void OpenRegisterPanel()
        {
            ChangePanel(EUserPanel.Register);
        }
        public void OpenLoginPanel()
        {
            ChangePanel(EUserPanel.Login);
        }
        public void OpenPreWarningPanel()
        {
            ChangePanel(EUserPanel.Prewarning);
        }
        public void OpenMyFavoritePanel()
        {
            ChangePanel(EUserPanel.MyFavorite);
        }


        public void OpenAboutUsPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlAboutUs>();
        }
        public void OpenProposalPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlProposalPanel>();
        }
        public void OnChangeImageClickHandler()
        {
            ChangePanel(EUserPanel.ChooseImage);
        }
        public void OpenFindPasswordPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlFindPassword1>();
        }
        public void OpenMyDongtaiPanel()
        {
            ChangePanel(EUserPanel.MyDongtai);
        }
        public void OpenGetCommentPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlGetCommentPanel>();
        }
        public void OpenGetRelatedTomePanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlGetRelatedTomePanel>();
        }
        public void OpenLikeMePanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlLikeMePanel>();
        }
        public void OpenMeMessagePanel()
        {
            // The flag is set on the message panel before it opens, and the main tag bar is closed
            // first.
            GUIManager.Instance.GetUI<UICtrlGetMyMessagepanel>().IsBottom = true;
            GUIManager.Instance.CloseUI<UICtrlMainTag>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlGetMyMessagepanel>();
        }
        public void OpenAddMemoPanel()
        {
            ChangePanel(EUserPanel.AddMemo);
        }
        public void OpenMyAskPanel()
        {
            // The ask type is stored before the switch, so UICtrlMyAskPanel can read it from
            // Instance when it opens. MyAsk and MyAnswer share one sub page.
            _asktype = AskType.MyAsk;
            ChangePanel(EUserPanel.MyAsk);
        }
        public void OpenMyAnswerPanel()
        {
            _asktype = AskType.MyAnswer;
            ChangePanel(EUserPanel.MyAsk);
        }
        public void OpenMeLikePanel()
        {
            ChangePanel(EUserPanel.MeLike);
        }
        public void OpenRecommendPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlRecommend>();
        }
        public void OnSettingClickHandler()
        {
            ChangePanel(EUserPanel.Setting);
        }
        public void ReturnUserInfoPanel()
        {
            // The main tag bar is reopened because some paths, such as OpenMeMessagePanel, close
            // it.
            GUIManager.Instance.OpenUI<UICtrlMainTag>();
            ChangePanel(EUserPanel.UserInfo);
        }
        public void OpenMyMessagePanel()
        {
            ChangePanel(EUserPanel.Mymessage);
        }
        public void OpenMemoPanel()
        {
            ChangePanel(EUserPanel.Memo);
        }
        public void OpenMyCoinPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlMyCoinPanel>();
        }
        public void OpenMyCoinDetailPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlMyDetailPanel>();
        }
        public void OpenOhterUserInfoPanel(int userid)
        {
            // Records the visit for later return steps. It then closes and reopens the page so its
            // Open runs again with the new id, even if it was already showing.
            GUIManager.Instance.AddReturnCache(EContentType.OtherUser, userid);
            _otherUserid = userid;
            OpenByReturn = false;
            GUIFrontUIManager.Instance.CloseUI<UICtrlOtherUserInfo>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlOtherUserInfo>();
        }
        public void OnReturnOtherUserInfoPanel(int userid)
        {
            // The return path does not add a return-cache entry, because the entry already exists.
            _otherUserid = userid;
            OpenByReturn = true;
            GUIFrontUIManager.Instance.OpenUI<UICtrlOtherUserInfo>();
        }
        public void ChangOtherUserId(int id)
        {
            _otherUserid = id;
        }


        public void OpenUserSelfOptionPanel()
        {
            // Caches the current other-user id so a later return step can come back to this option
            // page.
            GUIManager.Instance.AddReturnCache(EContentType.UserSelf, Instance.OtherUserid);
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserSelfOption>();
        }
        public void OpenDashangMePanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlDaShangMePanel>();
        }
        public void OpenUserAttentionPanel(int userid)
        {
            OpenByReturn = false;
            GUIManager.Instance.AddReturnCache(EContentType.Attention, userid);
            GUIFrontUIManager.Instance.CloseUI<UICtrlUserAttentionList>();
            // The list page reads its mode and user id from static fields, so both must be set
            // before OpenUI. Closing first forces a fresh open.
            UICtrlUserAttentionList.type = EAttentionPanelType.Attention;
            UICtrlUserAttentionList.userId = userid;
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserAttentionList>();

        }
        public void ReturnUserAttentionPanel(int userid)
        {
            OpenByReturn = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlUserAttentionList>();
            UICtrlUserAttentionList.type = EAttentionPanelType.Attention;
            UICtrlUserAttentionList.userId = userid;
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserAttentionList>();
        }

        public void OpenUserFansPanel(int userid)
        {
            OpenByReturn = false;
            GUIManager.Instance.AddReturnCache(EContentType.Fans, userid);
            GUIFrontUIManager.Instance.CloseUI<UICtrlUserAttentionList>();
            UICtrlUserAttentionList.type = EAttentionPanelType.Fans;
            UICtrlUserAttentionList.userId = userid;
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserAttentionList>();
        }
        public void ReturnUserFansPanel(int userid)
        {
            OpenByReturn = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlUserAttentionList>();
            UICtrlUserAttentionList.type = EAttentionPanelType.Fans;
            UICtrlUserAttentionList.userId = userid;
            GUIFrontUIManager.Instance.OpenUI<UICtrlUserAttentionList>();
        }
        private void ChangePanel(EUserPanel panel)
        {
            // Switching to the page already shown does nothing.
            if (panel == _curPanel)
            {
                return;
            }
            // While this panel is closed, requests are dropped and _curPanel stays unchanged. A
            // login or logout event then has no effect until Open runs.
            if (_isOpen)
            {
                CloseSubPanel(_curPanel);
                OpenSubPanel(panel);
                _curPanel = panel;
            }
        }
        private void OpenSubPanel(EUserPanel panel)
        {
            // Sub pages open immediately whenever this panel is not in its Normal state.
            var isImmediately = _currentUIState != EUIState.Normal;
            switch (panel)
            {
               
                case EUserPanel.UserInfo:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlUserInfo>(null, isImmediately);
                    break;
                case EUserPanel.Login:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlLogin>(null, isImmediately);
                    break;
                case EUserPanel.Register:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlRegister>(null, isImmediately);
                    break;
                case EUserPanel.Prewarning:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlPrewarningPanel>(null, isImmediately);
                    break;
                case EUserPanel.MyFavorite:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMyFavorite>(null, isImmediately);
                    break;
                case EUserPanel.ChooseImage:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlChooseImagePanel>(null, isImmediately);
                    break;
                case EUserPanel.MyDongtai:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMyDongtaiListPanel>(null, isImmediately);
                    break;
                case EUserPanel.MeLike:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMeLikeListPanel>(null, isImmediately);
                    break;
                case EUserPanel.Setting:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSetting>(null, isImmediately);
                    break;
                case EUserPanel.Memo:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlGetMyMemoPanel>(null, isImmediately);
                    break;
                case EUserPanel.AddMemo:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlAddMemoPanel>(null, isImmediately);
                    break;
                case EUserPanel.MyAsk:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMyAskPanel>(null, isImmediately);
                    break;
                case EUserPanel.Mymessage:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlRelatedToMePanel>(null, isImmediately);
                    break;
                // Values without a case open nothing and leave _curOpenPanel at its previous page.
                default: break;
            }
        }
        private void CloseSubPanel(EUserPanel panel)
        {
            // Must have one case per value handled in OpenSubPanel, or the old page stays open
            // under the new one.
            switch (panel)
            {
                case EUserPanel.UserInfo:
                    GUIManager.Instance.CloseUI<UICtrlUserInfo>();
                    break;
                case EUserPanel.Login:
                    GUIManager.Instance.CloseUI<UICtrlLogin>();
                    break;
                case EUserPanel.Register:
                    GUIManager.Instance.CloseUI<UICtrlRegister>();
                    break;
                case EUserPanel.Prewarning:
                    GUIManager.Instance.CloseUI<UICtrlPrewarningPanel>();
                    break;
                case EUserPanel.MyFavorite:
                    GUIManager.Instance.CloseUI<UICtrlMyFavorite>();
                    break;
                case EUserPanel.ChooseImage:
                    GUIManager.Instance.CloseUI<UICtrlChooseImagePanel>();
                    break;
                case EUserPanel.MyDongtai:
                    GUIManager.Instance.CloseUI<UICtrlMyDongtaiListPanel>();
                    break;
                case EUserPanel.MeLike:
                    GUIManager.Instance.CloseUI<UICtrlMeLikeListPanel>();
                    break;
                case EUserPanel.Setting:
                    GUIManager.Instance.CloseUI<UICtrlSetting>();
                    break;
                case EUserPanel.Memo:
                    GUIManager.Instance.CloseUI<UICtrlGetMyMemoPanel>();
                    break;
                case EUserPanel.AddMemo:
                    GUIManager.Instance.CloseUI<UICtrlAddMemoPanel>();
                    break;
                case EUserPanel.MyAsk:
                    GUIManager.Instance.CloseUI<UICtrlMyAskPanel>();
                    break;
                case EUserPanel.Mymessage:
                    GUIManager.Instance.CloseUI<UICtrlRelatedToMePanel>();
                    break;
                default: break;
            }
        }
        private void OnUserLogin()
        {
            // Ignored before Init. After that, the switch happens only while this panel is open,
            // as ChangePanel requires.
            if (!_isInit)
            {
                return;
            }
            ChangePanel(EUserPanel.UserInfo);
        }

        public void OnUserLogout()
        {
            if (!_isInit)
            {
                return;
            }
            ChangePanel(EUserPanel.Login);
        }

        public void OnCheckPasswordSuccess()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlFindPassword2>();
        }
        public void DeletePreWarning(int id)
        {
            HttpNetworkManager.Instance.DelPreWarningrequest(id);
        }

        public override void SwipeLeftEvent()
        {
            // When no sub page has been opened yet, swipes and back presses do nothing.
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }

        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }

    }
}
