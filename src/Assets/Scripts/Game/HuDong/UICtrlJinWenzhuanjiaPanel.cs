/*
 * Drives a recycled, scrolling list of question entries with two tabs, newest and hot, fed from
 * AppManager.Instance.MarketData. Up to twenty pooled item views are laid out top to bottom at
 * pos. Each frame OnMoveUpdate moves the top view to the bottom (MoveDown) or the bottom view to
 * the top (MoveUp) as the scroll offset passes fixed thresholds, and gives the moved view the
 * neighbouring entry of itemlist. RefurbishPos clears item data and raises MarketData.IsInSetUp,
 * so the next OnUpdateNewQuestionList lays out from the first entry; without it, that method keeps
 * the entry shown by the top view. The flags upState, downState and IsUnDown hold off recycling
 * while a move or a load is under way, and listeners registered in Awake refresh single items or
 * the whole list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlInterlocutionPanel : UICtrlViewRelateBase<UIViewInterlocutionPanel>
    {
        #region Ctrl 变量

        /// <summary>
        /// Holds the recycled item views; its order matches the on-screen order top to bottom,
        /// which MoveUp and MoveDown keep by moving views between the two ends.
        /// </summary>
        private UIItemPool<UICtrlItemNewQuestionList> _interlocutionItemPool = new UIItemPool<UICtrlItemNewQuestionList>();

        private EQueType _type;
        private static UICtrlInterlocutionPanel _instance;

        private int qHeight;

        /// <summary>
        /// When true, OnMoveUpdate skips MoveDown; RefurbishPos and OnMoreHandler set it, and
        /// OnUpdateNewQuestionList clears it after laying the list out.
        /// </summary>
        private bool IsUnDown;

        /// <summary>
        /// Re-entry guards for MoveUp and MoveDown; each is cleared when its move completes.
        /// </summary>
        private bool upState;
        private bool downState;

        /// <summary>
        /// Local position where the next view below the last one goes; it starts at x 360, y 0 and
        /// moves down by each placed view's Height. Example: views of heights 200 and 150 placed at
        /// y 0 and -200 leave pos at y -350.
        /// </summary>
        private UnityEngine.Vector3 pos = new UnityEngine.Vector3(360, 0, 0);
        /// <summary>
        /// Entries of the current tab, read again from MarketData on each layout; views find their
        /// place in it by IndexOf on their Data.
        /// </summary>
        private List<EInterlocutionInfo> itemlist = new List<EInterlocutionInfo>();

        #endregion

        public static UICtrlInterlocutionPanel Instance
        {
            get
            {
                // Caches the panel from GUIManager on first use; a null result is not cached, so
                // the lookup repeats on the next access.
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlInterlocutionPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        #region Ctrl 函数

        public override void Awake()
        {
            AddListener("UpdateMoveDown", UpdateMoveDown);
            AddListener("SendQuestionSuccess", SendQuestionSuccess);
            AddListener<int>("UpdateQuestionAcceptSuccess", UpdateQuestionAcceptSuccess);
            AddListener<int>("UpdateAnswerNum", UpdateAnswerNum);
            AddListener("OnUpdateNewQuestionList", OnUpdateNewQuestionList);
            // Deleting a question lays out the list again, the same way a list update does.
            AddListener("DeleteQuestionSuccess", OnUpdateNewQuestionList);
            AddListener<int>("AddCoinSuccess", UpdateAddCoinSuccess);
            AddListener<EContentType, int>("OnQuestionLikeUpdate", OnQuestionLikeUpdate);
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            _uiTrans.parent = DongtaiManager.Instance.UITrans;
            // Pull-to-refresh reloads the first page, and pulling past the end fetches more
            // entries.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            _type = EQueType.News;

            RefreshPanel();

            DongtaiManager.Instance.FingetGestureType = EDongtaiFingerGestureType.HuiAsked;
            return true;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;

            // Clearing item data and raising IsInSetUp here means the next open lays the list out
            // from its first entry.
            RefurbishPos();  
            return true;
        }

        /// <summary>
        /// 帧刷新
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen)
                return;

            OnMoveUpdate();
        }

        #endregion

        #region 消息回调函数

        /// <summary>
        /// 问题提交成功回调
        /// </summary>
        public void SendQuestionSuccess()
        {
            // Messages that arrive before Init or while the panel is closed are ignored.
            if (!_isInit || !_isOpen)
                return;
            RefreshPanel();
        }

        /// <summary>
        /// 问题刷新回调
        /// </summary>
        public void OnUpdateNewQuestionList()
        {
            if (!_isInit || !_isOpen)
                return;
            // Keeps the top view's position, so a layout outside setup starts where the list
            // currently sits.
            if (_interlocutionItemPool.Count > 0)
                pos = _interlocutionItemPool.GetItem(0).UITrans.localPosition;

            itemlist = AppManager.Instance.MarketData.GetQuestionListByType(_type);

            int index = 0;
            _interlocutionItemPool.SetActive(false);
            #region 获取问题下标
            // Finds which entry the top view shows so the layout continues from it; if its qid
            // isn't in the list, index stays 0.
            if (_interlocutionItemPool.Count > 0 && _interlocutionItemPool.GetUnItem(0).Data != null)
            {
                foreach (EInterlocutionInfo item in itemlist)
                {
                    if (item.qid == _interlocutionItemPool.GetUnItem(0).Data.qid)
                    {
                        index = itemlist.IndexOf(item);
                        break;
                    }
                }
            }
            #endregion

            #region 重置到顶部
            // After RefurbishPos the layout starts from the first entry at the original origin.
            if (AppManager.Instance.MarketData.IsInSetUp)
            {
                index = 0;
                pos = new UnityEngine.Vector3(360, 0, 0);
            }
            #endregion

            // Fills at most 20 views, starting at entry index; for example, 35 entries with index
            // 10 give the views entries 10 to 29.
            for (int i = 0; index < itemlist.Count && i < 20; i++, index++)
            {
                // Existing views are reused; the else branch creates views past the pool's count.
                if (i < _interlocutionItemPool.Count)
                {
                    UICtrlItemNewQuestionList item = new UICtrlItemNewQuestionList();

                    #region 设置UIOBJ
                    // In setup, index starts at 0 and advances with i, so itemlist[i] is the same
                    // entry as itemlist[index].
                    if (AppManager.Instance.MarketData.IsInSetUp)
                    {
                        item = _interlocutionItemPool.GetUnItem(i);
                        item.Data = itemlist[i];
                        item.Index = i;
                        item.UITrans.localPosition = pos;
                        pos = pos + UnityEngine.Vector3.down * item.Height;
                    }
                    else
                    {
                        item = _interlocutionItemPool.GetUnItem(i);
                        if (item.Data == null)
                        {
                            item.Data = itemlist[index];
                            item.Index = index;
                            item.UITrans.localPosition = pos;
                            pos = pos + UnityEngine.Vector3.down * item.Height;
                        }
                        else
                        {
                            item.Index = index;
                            item.Data = itemlist[index];
                            item.UITrans.localPosition = pos;
                            pos = pos + UnityEngine.Vector3.down * item.Height;
                        }

                        item.Visible = true;
                    }
                    #endregion
                }
                else
                {
                    UICtrlItemNewQuestionList item = new UICtrlItemNewQuestionList();
                    // Init places the new view at pos under ItemRoot.
                    item.Init(_cachedView.ItemRoot, pos);
                    EInterlocutionInfo data = itemlist[index];
                    item.Data = data;
                    pos = pos + UnityEngine.Vector3.down * item.Height;
                    _interlocutionItemPool.Add(item);
                }
            }
            UpdateHasMore();
            // Setup ends here: later layouts keep the current top entry, and clearing IsUnDown
            // allows MoveDown again.
            AppManager.Instance.MarketData.IsInSetUp = false;
            IsUnDown = false;
        }

        public void OnMoveUpdate()
        {
            #region 移动刷新
            float y = 0;
            // Needs two views because the upward check reads the second one.
            if (_interlocutionItemPool.Count < 2)
                return;
            // Sum of the scroll view's offset and the top view's y; above 1000, the top view is
            // recycled to the bottom unless IsUnDown is set.
            y = _cachedView.ScrollView.transform.localPosition.y + _interlocutionItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 1000)
            {
                if (IsUnDown == true)
                    return;
                MoveDown();
            }

            // When the second view's sum plus 300 falls below zero, the bottom view is recycled to
            // the top; this is skipped during setup.
            y = _cachedView.ScrollView.transform.localPosition.y + _interlocutionItemPool.GetUnItem(1).UITrans.localPosition.y + 300;
            if (y < 0)
            {
                if (AppManager.Instance.MarketData.IsInSetUp)
                    return;
                MoveUp();
            }
            #endregion
        }

        private void MoveUp()
        {
            if (upState)
                return;

            if ((itemlist.Count == 0) || (_interlocutionItemPool.GetUnItem(0).Data == null))
                return;

            upState = true;

            UICtrlItemNewQuestionList tempitem;
            UICtrlItemNewQuestionList item;

            tempitem = _interlocutionItemPool.GetUnItem(_interlocutionItemPool.Count - 1);
            item = _interlocutionItemPool.GetUnItem(0);

            #region 检查数据下标
            // An index of 0 means the first entry is already shown, and -1 means the top view's
            // data isn't in the list; either way nothing moves.
            int index = itemlist.IndexOf(item.Data);
            if (index <= 0)
            {
                upState = false;
                return;
            }
            #endregion

            _interlocutionItemPool.Remove(tempitem);
            _interlocutionItemPool.Insert(0, tempitem);

            // The bottom view leaves the bottom, so the next free position rises by its height.
            pos = pos + UnityEngine.Vector3.up*tempitem.Height;

            //根据上一元素的数据位置设置数据
            try
            {
                tempitem.Data = itemlist[itemlist.IndexOf(item.Data) - 1];
            }
            catch
            {
                return;
            }

            // Places the view directly above the old top view, using the recycled view's own
            // height after its new data is set.
            tempitem.UITrans.localPosition = new UnityEngine.Vector3(360, item.UITrans.localPosition.y + tempitem.Height);

            upState = false;
            // Clearing downState here also lets MoveDown run again after it stopped at the end of
            // the list.
            downState = false;
        }

        private void MoveDown()
        {
            if (downState)
                return;

            if (itemlist.Count == 0)
                return;

            downState = true;

            UICtrlItemNewQuestionList tempitem;
            UICtrlItemNewQuestionList item;

            tempitem = _interlocutionItemPool.GetUnItem(0);
            item = _interlocutionItemPool.GetUnItem(_interlocutionItemPool.Count - 1);

            #region 检查数据下标
            // If the bottom view shows the last entry, nothing moves. When the server has more,
            // downState is cleared so a later call can retry; otherwise it stays set and MoveDown
            // returns at once until MoveUp or the UpdateMoveDown message clears it.
            if (item.Data == null || itemlist.IndexOf(item.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.MarketData.GetQuesHasMore(_type))
                {
                    downState = false;
                    return;
                }
                return;
            }

            #endregion

            // The top view moves to the end of the pool, so pool order still equals screen order.
            _interlocutionItemPool.Remove(tempitem);
            _interlocutionItemPool.Add(tempitem);

            try
            {
                tempitem.Data = itemlist[itemlist.IndexOf(item.Data) + 1];
            }
            catch
            {
                return;
            }


            tempitem.UITrans.localPosition = pos;
            pos = pos + UnityEngine.Vector3.down * tempitem.Height;

            // Makes the scroll view recompute its content bounds, so it can scroll over the newly
            // placed view.
            _cachedView.ScrollView.mCalculatedBounds = false;


            downState = false;
        }
        public void UpdateMoveDown()
        {
            if (!_isInit || !_isOpen)
                return;
            // Lets MoveDown run again, for example after more entries arrive.
            downState = false;
        }

        public void RefurbishPos()
        {
            // IsInSetUp makes the next OnUpdateNewQuestionList start at entry 0 and blocks MoveUp;
            // IsUnDown blocks MoveDown until that layout runs.
            AppManager.Instance.MarketData.IsInSetUp = true;
            IsUnDown = true;
            pos = new UnityEngine.Vector3(360, 0, 0);
            if (_interlocutionItemPool.Count > 0)
                _interlocutionItemPool.GetItem(0).UITrans.localPosition = pos;
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _interlocutionItemPool.Count; i++)
            {
                UICtrlItemNewQuestionList item = _interlocutionItemPool.GetItem(i);
                // Null data makes the next layout start from entry 0 instead of the entry shown by
                // a view.
                item.Data = null;
            }
        }

        /// <summary>
        /// 我来提问
        /// </summary>
        public void OnWriteAnswerHandler()
        {
            // Logged-in users get the question form in a web view at the game server's address;
            // others get the unlogin tip.
            if (AppManager.Instance.UserData.IsLogin)
            {
                UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/hw_app.html");
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// 点击最新提问
        /// </summary>
        public void OnClickNewQuestionHandler()
        {
            // Shows a loading tip, which StopLoad closes when the request's callback runs.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            _type = EQueType.News;
            // The underline slides under this tab, the tab's label turns red and the other label
            // turns grey.
            iTween.moveTo(_cachedView.newLine.gameObject, 0.2f, 0f, new UnityEngine.Vector3(-178, -196, 0));
            _cachedView.newQuestion.color = new UnityEngine.Color(224 / 255f, 62 / 255f, 63 / 255f);
            _cachedView.hotAnswer.color = new UnityEngine.Color(64 / 255f, 64 / 255f, 64 / 255f);
            _interlocutionItemPool.SetActive(false);
            SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new UnityEngine.Vector3(-360,-202,0), 100);
            // Requests the first 15 newest questions from offset 0; RefurbishPos then resets
            // layout state so the list is drawn from the top.
            AppManager.Instance.MarketData.SendGetNewQuestionRequest(15, 0, StopLoad);
            RefurbishPos();
        }

        /// <summary>
        /// 点击热点回答
        /// </summary>
        public void OnClickHotAnswerHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.DynamicHotWitAsk);
            _type = EQueType.Hots;
            iTween.moveTo(_cachedView.newLine.gameObject, 0.2f, 0f, new UnityEngine.Vector3(168, -196, 0));
            _cachedView.newQuestion.color = new UnityEngine.Color(64 / 255f, 64 / 255f, 64 / 255f);
            _cachedView.hotAnswer.color = new UnityEngine.Color(224 / 255f, 62 / 255f, 63 / 255f);
            _interlocutionItemPool.SetActive(false);
            SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new UnityEngine.Vector3(-360, -202, 0), 100);
            // The hot tab loads 20 entries on its first page.
            AppManager.Instance.MarketData.SendGetHotQuestionRequest(20, 0, StopLoad);
            RefurbishPos();
        }
        /// <summary>
        /// 采纳回答回调
        /// </summary>
        /// <param name="qid"></param>
        public void UpdateQuestionAcceptSuccess(int qid)
        {
            // The list is fetched before the guard, so a null list also stops the update.
            var list = AppManager.Instance.MarketData.GetQuestionListByType(_type);
            if (!_isInit || !_isOpen || list == null)
                return;
            MarketManager.Instance.Interlocution.isFinish = true;
            // Each of the first views, up to the list's length, gets the qid and decides for
            // itself whether it is affected.
            for(int i=0;i<list.Count && i<_interlocutionItemPool.Count;i++)
            {
                UICtrlItemNewQuestionList item = _interlocutionItemPool.GetItem(i);
                item.AcceptAnswer(qid);
            }
        }
        /// <summary>
        /// 回答数更新回调
        /// </summary>
        /// <param name="qid"></param>
        public void UpdateAnswerNum(int qid)
        {
            if (!_isInit || !_isOpen)
                return;
            foreach (UICtrlItemNewQuestionList item in _interlocutionItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.qid == qid)
                {
                    item.UpdateItem();
                }
            }
        }

        //加金币成功
        public void UpdateAddCoinSuccess(int changecoin)
        {
            if (!_isInit || !_isOpen)
                return;

            var list = AppManager.Instance.MarketData.GetQuestionListByType(_type);
            // Adds changecoin to the price of every entry of the current tab whose qid matches
            // UserData.AddCoinId; for example, a price of 50 with changecoin 10 becomes 60.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].qid == AppManager.Instance.UserData.AddCoinId)
                {
                    list[i].price += changecoin;
                }
            }

            for (int i = 0; i < list.Count && i < _interlocutionItemPool.Count; i++)
            {
                UICtrlItemNewQuestionList item = _interlocutionItemPool.GetItem(i);
                item.AddCoinSuccess(AppManager.Instance.UserData.AddCoinId);
            }
        }
        /// <summary>
        /// 问题刷新监听
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public void OnQuestionLikeUpdate(EContentType type, int id)
        {
            // Unlike the other listeners, this one does not check that the panel is open; only
            // views whose Data matches both content type and qid refresh.
            foreach(UICtrlItemNewQuestionList item in _interlocutionItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.qid == id)
                    item.UpdateItem();
            }
        }
        /// <summary>
        /// 刷新面板
        /// </summary>		
        public override void RefreshPanel()
        {
            base.RefreshPanel();
            if (!_isInit)
                return;
            // Switches to the newest tab and resets layout, then lays the list out at once from
            // the entries MarketData already holds.
            OnClickNewQuestionHandler();
            OnUpdateNewQuestionList();
            _cachedView.ScrollView.ResetPosition();
        }

        /// <summary>
        /// 点击获取更多问题
        /// </summary>
        public void OnMoreHandler()
        {
            // Blocks MoveDown while more entries load, and clears IsInSetUp so the next layout
            // keeps the top view's entry and position.
            IsUnDown = true;
            AppManager.Instance.MarketData.IsInSetUp = false;
            if (_interlocutionItemPool.Count > 0)
            {
                pos = _interlocutionItemPool.GetUnItem(0).UITrans.localPosition;
            }
            if (_type == EQueType.Hots)
            {
                // Both tabs ask for ten more entries per request.
                AppManager.Instance.MarketData.SendMoreHotQuestionRequest(10, StopGetMoreLoad);
            }
            else
            {
                AppManager.Instance.MarketData.SendMoreNewQuestionRequest(10, StopGetMoreLoad);
            }
            
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        /// <summary>
        /// Sends the same requests as OnMoreHandler, but with no callback and no change to layout
        /// state or the scroll view.
        /// </summary>
        public void OnSendMoreQues()
        {

            if (_type == EQueType.Hots)
            {
                AppManager.Instance.MarketData.SendMoreHotQuestionRequest(10, null);
            }
            else
            {
                AppManager.Instance.MarketData.SendMoreNewQuestionRequest(10, null);
            }
        }        
        public void DragRefresh()
        {
            // Refresh reloads 20 entries from offset 0 for either tab, unlike the 15 the newest
            // tab asks for when clicked.
            if(_type == EQueType.Hots)
            {
                AppManager.Instance.MarketData.SendGetHotQuestionRequest(20 , 0, StopLoad);
            }
            else
            {
                AppManager.Instance.MarketData.SendGetNewQuestionRequest(20, 0, StopLoad);
            }
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_interlocution");
        }
        public void StopLoad()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            // Drag-to-get-more is allowed only while MarketData reports more entries for the
            // current tab; otherwise the scroll view shows the no-more state.
            if (AppManager.Instance.MarketData.GetQuesHasMore(_type))
            {               
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }
        /// <summary>
        /// 右上角导航按钮
        /// </summary>
        public void OnReturnHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>(false);
        }
        #endregion
        /// <summary>
        /// Empty overrides, so swipes trigger nothing on this panel.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            
        }
        public override void SwipeRightEvent()
        {

        }
        /// <summary>
        /// 安卓返回键
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }
    }
}
