/*
 * Runs the Dongtai section: it opens and closes the section's sub-panels, forwards swipe and
 * Android return events to whichever sub-panel is open, and sends link, share and comment-list
 * clicks to the right manager by content type. The type and id of the last click are kept in
 * `_type` and `_id`. `OpenDongtaiPanel`, `ReturnDongtaiPanel` and `Item` read them back, so every
 * entry point sets both fields before it calls these.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    public enum EDongtaiPanel
    {
        None,
        Index,
        Guanzhu,
        Hot,
        Interlocution
    }

    [UICtrlBase]
    public class DongtaiManager : UICtrlViewRelateBase<UIViewDongtaiManager>
    {
        /// <summary>
        /// Sub-panel most recently opened by `OpenSubPanel`. The swipe and return overrides forward
        /// events to it and do nothing while it is null.
        /// </summary>
        public UICtrlBase _curOpenPanel;
        private static DongtaiManager _instance;
        public static DongtaiManager Instance
        {
            get
            {
                // Filled lazily from `GUIManager` on first access and then reused.
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<DongtaiManager>();
                }
                return _instance;
            }
        }


        public int IsDongtai;
        public EDongtaiFingerGestureType FingetGestureType
        {
            get;
            set;
        }

        /// <summary>
        /// Content type of the last handled click. `OnLinkClick` and `OnReturnTypeClick` can
        /// rewrite it to `Artical` for some types, so it does not always match the type that was
        /// passed in.
        /// </summary>
        private EContentType _type;
        public EContentType Type
        {
            get { return _type; }
        }
        private int _id;
        public int Id
        {
            get { return _id; }
        }
        /// <summary>
        /// Looks the item up in `DongtaiData` each time, using the current `_type` and `_id`. The
        /// result therefore changes whenever a click handler overwrites them.
        /// </summary>
        public EDongtaiItem Item
        {
            get
            {
                return AppManager.Instance.DongtaiData.GetDongtai(_type, _id);
            }
        }
        private List<string> _showtexturelist = new List<string>();
        public List<string> ShowTextureList
        {
            get
            {
                return _showtexturelist;
            }
            set
            {
                _showtexturelist = value;
            }
        }
        private EDongtaiPanel _curPanel;
        public EDongtaiPanel CurPanel
        {
            get { return _curPanel; }
        }

        public override void Awake()
        {
            base.Awake();
            // Registered in `Awake` rather than `Open`, so a successful post is handled even while
            // this manager is closed, as long as it is initialised.
            AddListener("OnAddDongtaiSuccess", OnAddDongtaiSuccess);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            return true;
        }

        #region 触发事件
        public void OnChangeAddDongtaiPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlAddDongtaiPanel>();
        }

        public void OnAddDongtai(string msg)
        {
            AppManager.Instance.DongtaiData.SendAddDongtai(msg);
        }
        #endregion

        #region 开关流程
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Each open resets the gesture type to `New` and shows the index panel directly. The
            // floating dynamic button is closed here.
            FingetGestureType = EDongtaiFingerGestureType.New;
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            GUIManager.Instance.OpenUI<UICtrlDongtaiIndexPanel>();

            // These listeners are registered on every `Open`. `Close` removes the same three
            // pairs, so the two lists must stay in step.
            AddListener("SwipeRightEvent", SwipeLeftEvent);
            AddListener("AndroidReturnEvent", AndroidReturnEvent);
            AddListener("SwipeLeftEvent", SwipeRightEvent);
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
            RemoveListener("SwipeLeftEvent", SwipeRightEvent);
            // Closes the sub-panels that may be left open, along with the index panel that `Open`
            // showed.
            GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlHotDongtaiPanel>(false);
            GUIManager.Instance.CloseUI<UICtrlDongtaiIndexPanel>(false);
            return true;
        }
        #endregion

        #region 业务逻辑
        /// <summary>
        /// Opens the target of a link by its content type and records `_type`/`_id` first, so the
        /// later panel calls can read them. Before navigating away, it saves the scroll and return
        /// state of the other-user panel and the Dongtai article panel when they are open, so a
        /// later return can restore them.
        /// </summary>
        public void OnLinkClick(EContentType type, int id)
        {
            if (UICtrlOtherUserInfo.Instance.IsInit && UICtrlOtherUserInfo.Instance.IsOpen)
            {
                UICtrlOtherUserInfo.Instance.ReturnPos.Push(UICtrlOtherUserInfo.Instance.GetPosInfo());
                UICtrlOtherUserInfo.Instance.CachUserDongtai.Push(UICtrlOtherUserInfo.Instance.dongtaiList);
            }
            _type = type;
            _id = id;
            // `Comment` and `Dongtai` are left out because `OpenDongtaiPanel` pushes the same
            // scroll position itself; without this check that position would be stacked twice.
            if (UICtrlDongtaiArticle.Instance.IsInit && UICtrlDongtaiArticle.Instance.IsOpen && _type != EContentType.Comment && _type != EContentType.Dongtai)
            {
                UICtrlDongtaiArticle.Instance.CachDongtaiComPos.Push(UICtrlDongtaiArticle.Instance.GetDongtaiScrollviewPos());
            }
            switch (_type)
            {
                case EContentType.Goods:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsMarket>(false);
                    MarketManager.Instance.OpenLinkGoodsPanel(_id);
                    break;
                case EContentType.Artical:
                    InformationManager.Instance.OpenArticle(_id);
                    break;
                case EContentType.DavArtical:
                    InformationManager.Instance.OpenV(_id);
                    break;
                case EContentType.Comment:
                    OpenDongtaiPanel();
                    break;
                case EContentType.Dongtai:
                    OpenDongtaiPanel();
                    break;
                case EContentType.Interlocution:
                    MarketManager.Instance.OpenInterlocution(_id, 0);
                    break;
                case EContentType.Answer:
                    MarketManager.Instance.OpenInterlocution(0, _id);
                    break;
                case EContentType.Topic:
                    // `_type` is rewritten to `Artical` before the topic opens, so `Type` and
                    // `Item` afterwards report an article, not a topic.
                    _type = EContentType.Artical;
                    InformationManager.Instance.OpenTopic(_id);
                    break;
            }
        }

        /// <summary>
        /// Back-navigation counterpart of `OnLinkClick`. It uses the `Return*` calls of each
        /// manager instead of the open calls, and it saves no scroll or return state. It also
        /// covers user, attention, fans, reference and data-collection types that `OnLinkClick`
        /// does not handle.
        /// </summary>
        public void OnReturnTypeClick(EContentType type, int id)
        {
            _type = type;
            _id = id;
            switch (_type)
            {
                case EContentType.Goods:
                    MarketManager.Instance.ReturnGoodsPanel(_id);
                    break;
                case EContentType.Artical:
                    InformationManager.Instance.ReturnArticle(_id);
                    break;
                case EContentType.DavArtical:
                    InformationManager.Instance.ReturnV(_id);
                    break;
                case EContentType.Comment:
                    ReturnDongtaiPanel();
                    break;
                case EContentType.Dongtai:
                    ReturnDongtaiPanel();
                    break;
                case EContentType.Interlocution:
                    MarketManager.Instance.ReturnInterlocution(_id, 0);
                    break;
                case EContentType.Answer:
                    MarketManager.Instance.ReturnInterlocution(0, _id);
                    break;
                case EContentType.Topic:
                    _type = EContentType.Artical;
                    InformationManager.Instance.ReturnTopic(_id);
                    break;
                case EContentType.OtherUser:
                    UserManager.Instance.OnReturnOtherUserInfoPanel(_id);
                    break;
                case EContentType.UserSelf:
                    UserManager.Instance.ChangOtherUserId(_id);
                    GUIFrontUIManager.Instance.OpenUI<UICtrlUserSelfOption>();
                    break;
                case EContentType.Attention:
                    UserManager.Instance.ReturnUserAttentionPanel(_id);
                    break;
                case EContentType.Fans:
                    UserManager.Instance.ReturnUserFansPanel(_id);
                    break;
                case EContentType.Reference:
                    // Like `Topic`, reference and data-collection returns are recorded as
                    // `Artical` in `_type`.
                    _type = EContentType.Artical;
                    InformationManager.Instance.ReturnReference(_id);
                    break;
                case EContentType.DataColotection:
                    _type = EContentType.Artical;
                    InformationManager.Instance.ReturnDataColotection(_id);
                    break;
            }
        }

        /// <summary>
        /// Handles clicks in the user's message list. Only `DavArtical`, `Interlocution` and
        /// `Answer` do anything; any other type is ignored. Unlike `OnLinkClick`, this method does
        /// not touch `_type` or `_id`.
        /// </summary>
        public void OnMymessageClick(EMyMessageType type, int id)
        {
            if (type == EMyMessageType.DavArtical)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MySystemNew, -1, 100, id, string.Empty, null);
                InformationManager.Instance.OpenV(id);
            }
            else if (type == EMyMessageType.Interlocution)
            {
                // Question and answer entries are pushed onto the return cache before opening, so
                // back navigation can come back to them. The `DavArtical` branch instead sends a
                // statistics event and adds no cache entry.
                GUIManager.Instance.AddReturnCache(EContentType.Interlocution, id, true);
                MarketManager.Instance.OpenInterlocution(id, 0);
            }
            else if (type == EMyMessageType.Answer)
            {
                GUIManager.Instance.AddReturnCache(EContentType.Answer, id, true);
                MarketManager.Instance.OpenInterlocution(0, id);
            }
        }

        public void OnCommentListClick(EDongtaiItem item)
        {
            ChangeDongtaiPanel(item);
        }

        public void OnShareClickClick(EDongtaiItem Item)
        {
            if (Item != null)
            {
                ShareManager.Instance.ShareDongtai(Item);
            }
        }

        public void OnShareBarClick(BarDongtaiItem Item)
        {
            if (Item != null)
            {
                ShareManager.Instance.ShareBarDongtai(Item);
            }
        }

        /// <summary>
        /// `item` must not be null, since its fields are read straight away. Like `OnLinkClick`, it
        /// stores the item's type and id first, but it adds return-cache entries for questions and
        /// answers itself and records statistics for analysis articles.
        /// </summary>
        public void ChangeDongtaiPanel(EDongtaiItem item)
        {
            _type = item.type;
            _id = item.id;
            if (item.type == EContentType.Artical) //其他
            {
                InformationManager.Instance.OpenArticle(item.id);
            }
            else if (item.type == EContentType.DavArtical)//资讯分析
            {
                // The statistics event depends on which manager is open. The market is checked
                // first, so if both are open only `IndexAnalysisButton` is sent; if neither is
                // open, no event is sent and the article still opens.
                if (MarketManager.Instance.IsOpen)
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexAnalysisButton, -1, 100, item.id, string.Empty, null);
                }
                else if (InformationManager.Instance.IsOpen)
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ZXAnalysis, -1, 100, item.id, string.Empty, null);
                }
                InformationManager.Instance.OpenV(item.id);
            }
            else if (item.type == EContentType.Comment)//评论
            {
                OpenDongtaiPanel();
            }
            else if (item.type == EContentType.Dongtai)
            {
                OpenDongtaiPanel();
            }
            else if (item.type == EContentType.Interlocution)
            {
                GUIManager.Instance.AddReturnCache(EContentType.Interlocution, item.id, true);
                MarketManager.Instance.OpenInterlocution(item.id, 0);
            }
            else if (item.type == EContentType.Answer)
            {
                GUIManager.Instance.AddReturnCache(EContentType.Answer, item.id, true);
                MarketManager.Instance.OpenInterlocution(0, item.id);
            }
        }

        public void OpenInterlocutionPinglun(EDongtaiItem item)//专家互动进入评论
        {
            _type = item.type;
            _id = item.id;
            OpenDongtaiPanel();
        }

        /// <summary>
        /// Reads `_type`/`_id`, so callers must set them first. It adds a return-cache entry, marks
        /// the opening as forward, saves the article scroll position when the article panel is
        /// already open, shows the article panel, and then requests the item from the server.
        /// </summary>
        private void OpenDongtaiPanel()
        {
            GUIManager.Instance.AddReturnCache(_type, _id, true);
            InformationManager.Instance.OpenByReturn = false;
            if (UICtrlDongtaiArticle.Instance.IsInit && UICtrlDongtaiArticle.Instance.IsOpen)
            {
                UICtrlDongtaiArticle.Instance.CachDongtaiComPos.Push(UICtrlDongtaiArticle.Instance.GetDongtaiScrollviewPos());
            }
            GUIFrontUIManager.Instance.OpenUI<UICtrlDongtaiArticle>();
            AppManager.Instance.DongtaiData.SendGetDongtaiRequest(_type, _id);
        }

        /// <summary>
        /// Same request as `OpenDongtaiPanel`, but flagged as a return (`OpenByReturn = true`),
        /// with no return-cache entry and no saved scroll position.
        /// </summary>
        private void ReturnDongtaiPanel()
        {
            InformationManager.Instance.OpenByReturn = true;
            GUIFrontUIManager.Instance.OpenUI<UICtrlDongtaiArticle>();
            AppManager.Instance.DongtaiData.SendGetDongtaiRequest(_type, _id);
        }

        /// <summary>
        /// Listener for a successful post. It closes the add panel if it is showing; the `_isInit`
        /// check keeps it inert before this manager is initialised.
        /// </summary>
        private void OnAddDongtaiSuccess()
        {
            if (!_isInit)
            { 
                return;
            }
            UICtrlAddDongtaiPanel _panel = GUIManager.Instance.GetUI<UICtrlAddDongtaiPanel>();
            if (_panel.IsOpen)
            {
                GUIFrontUIManager.Instance.CloseUI(_panel, false);
            }
        }

        #endregion

        #region 动态页子面板逻排
        public void OpenInterlocutionPanel()
        {
            ChangePanel(EDongtaiPanel.Interlocution);
        }

        public void OpenGuanzhuPanel()
        {
            ChangePanel(EDongtaiPanel.Guanzhu);
        }
        public void OpenHotDongtaiPanel()
        {
            ChangePanel(EDongtaiPanel.Hot);
        }

        public void OpenNewDongtaiPanel()
        {
            ChangePanel(EDongtaiPanel.Index);
        }

        /// <summary>
        /// Switching to the panel already current does nothing. Otherwise the old panel is closed
        /// before the new one opens, and `_curPanel` is updated last. Example: from `Hot` to
        /// `Guanzhu`, the hot panel closes, the like panel opens and becomes `_curOpenPanel`, and
        /// then `_curPanel` is `Guanzhu`.
        /// </summary>
        private void ChangePanel(EDongtaiPanel panel)
        {
            if (panel == _curPanel)
            {
                return;
            }
            CloseSubPanel(_curPanel);
            OpenSubPanel(panel);
            _curPanel = panel;
        }

        private void OpenSubPanel(EDongtaiPanel panel)
        {
            // Animation is passed to the sub-panel only while this manager is not in the `Normal`
            // UI state.
            bool isOpenAnim = (_currentUIState != EUIState.Normal);
            switch (panel)
            {
                case EDongtaiPanel.Index:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlDongtaiIndexPanel>(null, isOpenAnim);
                    break;
                case EDongtaiPanel.Guanzhu:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlLikeDongtaiPanel>(null, isOpenAnim);
                    break;
                case EDongtaiPanel.Hot:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlHotDongtaiPanel>(null, isOpenAnim);
                    break;
                case EDongtaiPanel.Interlocution:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlInterlocutionPanel>(null, isOpenAnim);
                    break;
            }
            // The dynamic button is shown again after every switch, without animation.
            // `CloseSubPanel` hid it first.
            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
        }

        private void CloseSubPanel(EDongtaiPanel panel)
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            switch (panel)
            {
                case EDongtaiPanel.Guanzhu:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlLikeDongtaiPanel>(false);
                    break;
                case EDongtaiPanel.Hot:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlHotDongtaiPanel>(false);
                    break;
                case EDongtaiPanel.Interlocution:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>(false);
                    break;
            }
        }
        #endregion

        #region 基类
        /// <summary>
        /// The three overrides pass gestures and the Android back key to the open sub-panel, so
        /// that panel decides what each one does.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }

        public override void SwipeRightEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeRightEvent();
            }
        }
        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }
        #endregion
    }
} 
