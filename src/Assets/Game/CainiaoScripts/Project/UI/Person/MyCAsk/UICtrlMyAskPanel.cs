/*
 * Shows the signed-in user's questions or answers, chosen by `_type`, in a scroll view that
 * recycles a pool of at most 15 rows. Open calls OnOpenPanelType, which sets `_type`, requests
 * fresh data and builds rows from `itemlist`. From then on, OnMoveUpdate runs every frame and
 * moves the row that left one edge of the viewport to the other edge, giving it the neighbouring
 * entry. `pos` is shared by these methods and marks where the next row appended at the bottom
 * goes. IsUnUp and IsUnDown tell the next rebuild whether to restart from the top or keep the
 * current window. Close calls RefurbishPos, which clears all rows so the next opening starts again
 * from the first entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMyAskPanel : UICtrlViewRelateBase<UIViewMyAskPanel>
    {
        public UICtrlMyAskPanel()
        {
 
        }

        #region 重载ICtrlInterface
        /// <summary>
        /// Row controllers reused across rebuilds. MoveUp and MoveDown rotate items between the two
        /// ends, so the pool order matches the top-to-bottom order on screen.
        /// </summary>
        private UIItemPool<UICtrlItemMyAskList> _askItemPool = new UIItemPool<UICtrlItemMyAskList>();

        /// <summary>
        /// Chooses which list UserData returns for every rebuild and has-more check; it is set only
        /// in OnOpenPanelType.
        /// </summary>
        private AskType _type;

        /// <summary>
        /// When set, OnMoveUpdate skips MoveDown. OnMoreHandler and RefurbishPos set it, and the
        /// end of OnUpdateMyAskList clears it.
        /// </summary>
        private bool IsUnDown = false;
        /// <summary>
        /// When set, the next OnUpdateMyAskList lays rows out from the first entry at y 0. While it
        /// is set, OnMoveUpdate also skips MoveUp.
        /// </summary>
        private bool IsUnUp = false;

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();

            // These three events share one rebuild handler, so a new answer list, a new question
            // list or a deletion all re-read the list for the current `_type`.
            AddListener("OnUpdateMyAskList", OnUpdateMyAskList);
            AddListener("OnUpdateMyAnswerList", OnUpdateMyAskList);
            AddListener("DeleteQuestionSuccess", OnUpdateMyAskList);
            AddListener<int, int>("UpdateAcceptAnswerSuccess", UpdateAcceptAnswerSuccess);

            AddListener<int>("AddCoinSuccess", UpdateAddCoinSuccess);

            AddListener<int>("OnCancleTishi", OnCancleTishi);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _uiTrans.parent = UserManager.Instance.UITrans;
            _cachedView.uictrl = this;
            // Pull-down refresh and pull-up get-more gestures on the scroll view call back into
            // this panel.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }
        #endregion

        /// <summary>
        /// Latest list for `_type`. Each row's neighbour entry is found by the row's index in this
        /// list.
        /// </summary>
        List<EInterlocutionInfo> itemlist = new List<EInterlocutionInfo>();
        /// <summary>
        /// Local y where the next row appended below the last one is placed. It moves down by each
        /// appended row's height and back up when MoveUp takes the bottom row away.
        /// </summary>
        Vector3 pos = new Vector3();

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!(base.Open(value, ignoreAnim))) 
            {
                return false;
            }
            OnOpenPanelType();
            return true;
        }

        public override bool Close(bool ignoreAnim = false)
        {
            if (!(base.Close(ignoreAnim)))
            {
                return false;
            }
            _cachedView.QuesTips.gameObject.SetActive(false);
            _cachedView.AnswerTips.gameObject.SetActive(false);
            // Clears row data and resets `pos`, so the rebuild after the next Open starts again
            // from the first entry.
            RefurbishPos();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen)
            {
                return;
            }
            OnMoveUpdate();
        }

        private void OnUpdateMyAskList()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // Hides the drag-to-refresh indicator while the rows are being rebuilt.
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            itemlist = AppManager.Instance.UserData.GetAskistByType(_type);
            int j = 0;
            _askItemPool.SetActive(false);
            // If the first row already shows an entry, the rebuild starts at that entry's index in
            // the new list, so the visible window stays put. For example, if the first row holds
            // qid 42 and qid 42 is now at index 5, rows receive entries 5 to 19.
            if (_askItemPool.Count > 0 && _askItemPool.GetUnItem(0).Data != null)
            {
                foreach (var i in itemlist)
                {
                    if (i.qid == _askItemPool.GetItem(0).Data.qid)
                    {
                        j = itemlist.IndexOf(i);
                        break;
                    }
                }
            }

            // A pending reset overrides the kept window and restarts layout at the top.
            if (IsUnUp)
            {
                j = 0;
                pos = Vector3.zero;
            }

            // `i` walks the pool and `j` walks the list. At most 15 rows are filled, and filling
            // stops early if the list runs out.
            for (int i = 0; j < itemlist.Count && i < 15; i++, j++)
            {
                if (i < _askItemPool.Count)
                {
                    UICtrlItemMyAskList item = new UICtrlItemMyAskList();
                    // In reset mode `j` started at 0, so `itemlist[i]` is the same entry as
                    // `itemlist[j]`. Every existing row is laid out again from y 0.
                    if (IsUnUp)
                    {
                        item = _askItemPool.GetItem(i);
                        item.Data = itemlist[i];
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * item.Height;
                    }
                    else
                    {
                        item = _askItemPool.GetItem(i);
                        // A row with no data was cleared by RefurbishPos, so it needs a new
                        // position. A row that still has data keeps its place and only swaps
                        // content.
                        if (item.Data == null)
                        {
                            item.Data = itemlist[j];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        else
                        {
                            item.Data = itemlist[j];
                        }
                        item.Visible = true;
                    }
                }
                else
                {
                    // The pool is smaller than needed, so a new row is created under ItemRoot at
                    // `pos` and appended to the end of the pool.
                    UICtrlItemMyAskList item = new UICtrlItemMyAskList();
                    item.Init(_cachedView.ItemRoot, pos);
                    var info = itemlist[j];
                    item.Data = info;
                    pos += Vector3.down * item.Height;
                    _askItemPool.Add(item);
                }
            }

            UpdateHasMore();
            // Both flags are cleared only after the rows are rebuilt. This lets OnMoveUpdate
            // resume recycling in both directions.
            IsUnUp = false;
            IsUnDown = false;
        }

        public void OnMoveUpdate()
        {
            // With fewer than two rows there is nothing to rotate, and the second check reads row
            // 1.
            if (_askItemPool.Count < 2)
            {
                return;
            }
            // The scroll view's y plus the first row's y gives the first row's offset in the
            // panel. Above 700 it has scrolled far enough to be recycled to the bottom. Example:
            // scroll y 800 and row y -50 give 750, so MoveDown runs.
            float y = _cachedView.ScrollView.transform.localPosition.y + _askItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 700)
            {
                if (IsUnDown)
                {
                    // This return leaves the whole method, so the upward check is also skipped for
                    // this frame.
                    return;
                }
                MoveDown();
            }

            // When the second row comes within 100 units of the top, the bottom row is recycled
            // above the first. Example: scroll y 50, row y -200, plus 100 gives -50, so MoveUp
            // runs.
            y = _cachedView.ScrollView.transform.localPosition.y + _askItemPool.GetUnItem(1).UITrans.localPosition.y + 100;
            if (y < 0)
            {
                if (IsUnUp)
                {
                    return;
                }
                MoveUp();
            }
        }

        bool upState = false;
        bool downState = false;
        /// <summary>
        /// Puts the last pool row above the first and gives it the entry just before the first
        /// row's entry. It stops if the first row has no data or already shows index 0.
        /// </summary>
        private void MoveUp()
        {
            if (upState || itemlist.Count == 0 || _askItemPool.GetItem(0).Data == null)
            {
                return;
            }
            var item1 = _askItemPool.GetItem(_askItemPool.Count - 1);
            var item2 = _askItemPool.GetUnItem(0);

            if (itemlist.IndexOf(item2.Data) == 0)
            {
                upState = false;
                return;
            }

            _askItemPool.Remove(item1);
            _askItemPool.Insert(0, item1);

            // The bottom row has left the bottom, so the append point moves up by its height.
            pos += Vector3.up * item1.Height;
            item1.Data = itemlist[itemlist.IndexOf(item2.Data) - 1];
            // Example: the first row shows index 6 at y -1140 and the moved row is 190 tall, so
            // the moved row gets index 5 at y -950.
            item1.UITrans.localPosition = new Vector3(0, item2.UITrans.localPosition.y + item1.Height);
            // Makes the scroll view recompute its content bounds after a row has moved.
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
        }

        /// <summary>
        /// Moves the first row to the end at `pos` and gives it the entry after the last row's
        /// entry. `downState` blocks re-entry while this runs.
        /// </summary>
        private void MoveDown()
        {
            if (downState || itemlist.Count == 0)
            {
                return;
            }
            downState = true;
            var item1 = _askItemPool.GetUnItem(0);
            var item2 = _askItemPool.GetItem(_askItemPool.Count - 1);
            // At the end of the list, `downState` is cleared only if the server reports more data.
            // Otherwise it stays set and blocks MoveDown until MoveUp clears it.
            if (itemlist.IndexOf(item2.Data) == itemlist.Count - 1 || item2.Data == null)
            {
                if (AppManager.Instance.UserData.GetAskHasMore(_type))
                {
                    downState = false;
                    return;
                }
                return;
            }

            _askItemPool.Remove(item1);
            _askItemPool.Add(item1);
            item1.Data = itemlist[itemlist.IndexOf(item2.Data) + 1];
            item1.UITrans.localPosition = pos;
            pos += Vector3.down * item1.Height;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
        }

        /// <summary>
        /// Sets both flags, so recycling pauses and the next rebuild starts at the top. It also
        /// moves `pos` and the first row to the origin and clears every row's data, so
        /// OnUpdateMyAskList repositions each row.
        /// </summary>
        public void RefurbishPos()
        {
            IsUnUp = true;
            IsUnDown = true;

            pos = Vector3.zero;
            _cachedView.ScrollView.ResetPosition();
            if (_askItemPool.Count > 0)
            {
                _askItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();

            for (int i = 0; i < _askItemPool.Count; i++)
            {
                UICtrlItemMyAskList item = _askItemPool.GetItem(i);
                item.Data = null;
            }
        }

        public void OnClickInterlocutionHandler()
        {
            UICtrlMainTag.Instance.OnMessageClickHandler();
            UICtrlDongtaiIndexPanel.Instance.OnInterlocutionClickHandler();
        }

        /// <summary>
        /// Clears the new-content mark on the matching question in the MyAsk list, then redraws any
        /// pooled row that shows that qid.
        /// </summary>
        public void OnCancleTishi(int qid)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            List<EInterlocutionInfo> itemlist2 = AppManager.Instance.UserData.GetAskistByType(AskType.MyAsk);
            EInterlocutionInfo data = new EInterlocutionInfo();
            foreach (var item in itemlist2)
            {
                if (item.qid == qid)
                {
                    item.hasnew = false;
                    data = item;
                }
            }
            foreach (var item in _askItemPool.ItemList)
            {
                if (item != null && item.Data != null && (item.Data.qid == qid))
                {
                    item.isShowLike = false;
                    item.Data = data;
                    item.UpdateItem();
                }              
            }
        }

        /// <summary>
        /// Springs the scroll view to (-360, -125) with strength 100 and picks the list type from
        /// UserManager. It requests that list, then rebuilds at once from the data UserData already
        /// holds. The listeners from Awake rebuild again when update events arrive.
        /// </summary>
        public void OnOpenPanelType()
        {
            SpringPanel.Begin(_cachedView.ScrollView.gameObject, new Vector3(-360, -125, 0), 100);
            if (UserManager.Instance.Asktype == AskType.MyAsk)
            {
                _type = AskType.MyAsk;
                _cachedView.topname.text = "我的提问";
                AppManager.Instance.UserData.SendGetMyQuestionList();
            }
            else
            {
                _type = AskType.MyAnswer;
                _cachedView.topname.text = "我的回答";
                AppManager.Instance.UserData.SendGetMyAnswerList();
            }
            OnUpdateMyAskList();
        }

        /// <summary>
        /// Marks the question as finished in the MyAsk list and redraws the rows that show it.
        /// </summary>
        public void UpdateAcceptAnswerSuccess(int qid, int aid)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            List<EInterlocutionInfo> itemlist2 = AppManager.Instance.UserData.GetAskistByType(AskType.MyAsk);
            EInterlocutionInfo data = new EInterlocutionInfo();
            foreach (var item in itemlist2)
            {
                if (item.qid == qid)
                {
                    item.isFinish = true;
                    data = item;
                }
            }
            foreach (var item in _askItemPool.ItemList)
            {
                if (item != null && item.Data != null && (item.Data.qid == qid))
                {
                    item.isShowLike = false;
                    item.Data = data;
                    item.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Only in MyAsk mode, this adds the change to the price of the question whose qid equals
        /// UserData.AddCoinId. Example: a price of 10 with a change of 5 becomes 15.
        /// </summary>
        public void UpdateAddCoinSuccess(int changcoin)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            if (UserManager.Instance.Asktype == AskType.MyAsk)
            {
                List<EInterlocutionInfo> itemlist2 = AppManager.Instance.UserData.GetAskistByType(AskType.MyAsk);
                for (int i = 0; i < itemlist2.Count; i++)
                {
                    if (itemlist2[i].qid == AppManager.Instance.UserData.AddCoinId)
                    {
                        itemlist2[i].price += changcoin;
                    }
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Sets IsUnUp so the rebuild after the refresh starts from the top. StopLoad ends the
        /// refresh state when the request completes.
        /// </summary>
        public void DragRefresh()
        {
            IsUnUp = true;
            if (UserManager.Instance.Asktype == AskType.MyAsk)
            {
                AppManager.Instance.UserData.SendGetMyQuestionList(StopLoad);
            }
            else
            {
                AppManager.Instance.UserData.SendGetMyAnswerList(StopLoad);
            }
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_interlocution");
        }

        /// <summary>
        /// Pauses downward recycling while more rows load. It also clears IsUnUp so the rebuild
        /// keeps the current window.
        /// </summary>
        public void OnMoreHandler()
        {
            IsUnDown = true;
            IsUnUp = false;
            if (UserManager.Instance.Asktype == AskType.MyAsk)
            {
                AppManager.Instance.UserData.SendGetMoreMyQuestion(StopGetMoreLoad);
            }
            else
            {
                AppManager.Instance.UserData.SendGetMoreMyAnswer(StopGetMoreLoad);
            }
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
            UpdateHasMore();
        }

        private void StopGetMoreLoad()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        /// <summary>
        /// When the server reports no more entries, this disables pull-to-get-more and shows the
        /// no-more state on the indicator.
        /// </summary>
        private void UpdateHasMore()
        {
            if (AppManager.Instance.UserData.GetAskHasMore(_type))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnReturnClickHandler()
        {
            UserManager.Instance.ReturnUserInfoPanel();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

        /// <summary>
        /// The Android back button behaves like a left swipe, and both return to the user info
        /// panel only while the panel is open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
    }
}
