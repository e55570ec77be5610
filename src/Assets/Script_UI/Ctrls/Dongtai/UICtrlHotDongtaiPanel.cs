/*
 * Drives a ranked list panel that shows Day, Week or Month entries from AppManager's DongtaiData,
 * keeping at most 20 item views and recycling them as the user scrolls. A type button or opening
 * the panel resets the list and requests the newest entries. The list is then redrawn by
 * OnUpdateHotDongtaiList when that message arrives. Each frame OnMoveUpdate checks how far the
 * first items have scrolled and moves the top view to the bottom (MoveDown) or the bottom view to
 * the top (MoveUp). The field pos carries the y where the next appended view goes between these
 * calls, and the flags IsUnUp and IsUnDown pause recycling while a reset or load is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace E
{
    [UICtrlBase()]
    public class UICtrlHotDongtaiPanel : UICtrlViewRelateBase<UIViewHotDongtaiPanel>
    {
        private EDongtaiType _curDtType;

        public List<EDongtaiItem> itemlist = new List<EDongtaiItem>();

        /// <summary>
        /// While true, OnMoveUpdate skips MoveDown; set during a reset or a get-more request and
        /// cleared at the end of each list redraw.
        /// </summary>
        private bool IsUnDown = false;
        /// <summary>
        /// While true, OnMoveUpdate skips MoveUp, and the next list redraw starts again from entry
        /// 0 at y zero instead of continuing from the top item.
        /// </summary>
        private bool IsUnUp = false;

        /// <summary>
        /// Local y just below the lowest laid-out item, where the next appended item is placed;
        /// every placement moves it down by that item's Height.
        /// </summary>
        private Vector3 pos = new Vector3();

        private EActivity _activity;

        UIItemPool<UICtrlItemDongtaiList> _hotDongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();

        /// <summary>
        /// On a type's first lookup, GetLastRefreshTime stores -1000 for it, so later reads of that
        /// type return the stored value.
        /// </summary>
        Dictionary<EDongtaiType, long> _lastRefreshTime = new Dictionary<EDongtaiType, long>();

        long GetLastRefreshTime(EDongtaiType type)
        {
            if (!_lastRefreshTime.ContainsKey(type))
            {
                _lastRefreshTime.Add(type, -1000L);
            }
            return _lastRefreshTime[type];
        }


        public UICtrlHotDongtaiPanel()
        {
        }

        public override void Awake()
        {
            // The visible list is drawn only by this message handler; the request methods below
            // just send requests and move the refresh UI.
            AddListener("OnUpdateHotDongtaiList",OnUpdateHotDongtaiList);
            AddListener("UpdateHotMoveDown", UpdateHotMoveDown);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
        }

        public override bool Init()
        {
            if (!base.Init()) return false;
            // Reparents the panel under the manager's UI transform and connects the scroll view's
            // pull-to-refresh and get-more callbacks to this controller.
            _uiTrans.parent = DongtaiManager.Instance.UITrans;
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = this.OnMoreHandler;

            return true;
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;

            _cachedView.ScrollView.ResetPosition();
            // Opening always selects the Day list and starts a fresh request for it.
            OnDayDongtaiClickHandler();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;
            // Clears item data and the scroll position so the next open lays the list out from the
            // top.
            RefurbishPos();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (_uiPanel == null || !_isOpen) return;
            OnMoveUpdate();
        }
        #region 热门动态
        void OnUpdateHotDongtaiList()
        {

            // Does nothing until the panel is initialised, open and a list type has been chosen.
            if (!_isInit || !_isOpen) return;
            if (_curDtType == EDongtaiType.None) return;

            #region 紧接着上一次的位置开始插入
            if (_hotDongtaiItemPool.Count > 0)
            {
                // Starts layout from where the first pooled view sits, so the redrawn views
                // continue from the current position.
                pos = _hotDongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            #endregion
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            itemlist = AppManager.Instance.DongtaiData.GetDongtaiListByType(_curDtType);
            int itemIndex = 0;
            _hotDongtaiItemPool.SetActive(false);

            #region 判断Item对应项存在否
            // If the top pooled view still holds an entry, the redraw resumes from that entry's
            // index in the new list, found by id. For example, if its id is at index 10, slots 0
            // to 19 get entries 10 to 29 with ranks 11 to 30. If no id matches, it starts at 0.
            if (_hotDongtaiItemPool.Count > 0 && _hotDongtaiItemPool.GetUnItem(0).Data != null)
            {
                foreach (var item in itemlist)
                {
                    if (item.id == _hotDongtaiItemPool.GetUnItem(0).Data.id)
                    {
                        itemIndex = itemlist.IndexOf(item);
                        break;
                    }

                }
            }
            #endregion
            if (IsUnUp)
            {
                itemIndex = 0;
                pos = Vector3.zero;
            }
            // Fills at most 20 slots and stops early when the list runs out. With 15 entries
            // starting from index 10, only slots 0 to 4 are filled.
            for (int ii = 0; itemIndex < itemlist.Count && ii < 20; ii++, itemIndex++)
            {
                if (ii < _hotDongtaiItemPool.Count)
                {
                    UICtrlItemDongtaiList item;
                    if (IsUnUp)
                    {
                        item = _hotDongtaiItemPool.GetUnItem(ii);
                        item.rank = ii+1;
                        item.Data = itemlist[ii];
                        item.Index = ii;
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * item.Height;
                    }
                    else
                    {
                        item = _hotDongtaiItemPool.GetUnItem(ii);
                        if (item.Data == null)
                        {
                            item.rank = itemIndex+1;
                            item.Data = itemlist[itemIndex];
                            item.Index = itemIndex;
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        else
                        {
                            item.rank = itemIndex + 1;
                            item.Index = itemIndex;
                            item.Data = itemlist[itemIndex];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        item.Visible = true;
                    }
                }
                else
                {
                    //插入
                    var item = new UICtrlItemDongtaiList();
                    // Views beyond the current pool size are created here, so the pool only grows
                    // until it reaches 20 views.
                    item.Init(_cachedView.ItemRoot, pos);
                    item.rank = itemIndex+1;
                    var data = itemlist[itemIndex];
                    item.Data = data;
                    pos += Vector3.down * item.Height;
                    _hotDongtaiItemPool.Add(item);
                }

            }
            // Both pause flags are cleared only here, so recycling resumes after the redraw.
            UpdateHasMore();
            IsUnUp = false;
            IsUnDown = false;
        }
        /// <summary>
        /// 检测移动
        /// </summary>
        public void OnMoveUpdate()
        {
            // Needs at least three views so that the first two can act as thresholds and a third
            // remains in the pool.
            if (_hotDongtaiItemPool.Count < 3) return;
            // Scroll offset plus the top view's y. For example, a scroll y of 2500 and a
            // first-item y of -400 gives 2100. That is past 2000, so the top view is recycled to
            // the bottom.
            float y = _cachedView.ScrollView.transform.localPosition.y + _hotDongtaiItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 2000f)
            {
                if (IsUnDown) return;
                MoveDown();
            }

            // If the second view plus 300 has dropped below zero, the user is near the top of the
            // laid-out views, so the bottom view is moved above the first.
            y = _cachedView.ScrollView.transform.localPosition.y + _hotDongtaiItemPool.GetUnItem(1).UITrans.localPosition.y + 300f;
            if (y < 0f)
            {
                if (IsUnUp) return;
                MoveUp();
            }
        }


        bool upState = false;
        /// <summary>
        /// 上滑
        /// </summary>
        void MoveUp()
        {
            // upState stops the method from running again while a move is in progress; the method
            // also needs list data and a top view that holds an entry.
            if (upState || itemlist.Count == 0 || _hotDongtaiItemPool.GetUnItem(0).Data == null) return;
            upState = true;
            var last = _hotDongtaiItemPool.GetUnItem(_hotDongtaiItemPool.Count - 1);
            var first = _hotDongtaiItemPool.GetUnItem(0);

            // Stops when the top view already shows entry 0 or its entry is no longer in the list.
            if (itemlist.IndexOf(first.Data) <= 0) { upState = false; return; }
            _hotDongtaiItemPool.Remove(last);
            _hotDongtaiItemPool.Insert(0, last);
            // The bottom slot is leaving, so the next-append position moves up by its height.
            pos += Vector3.up * last.Height;//pos中的值是下一个item的y值
            try
            {
                // The moved view shows the entry just before the top one; its rank is that entry's
                // index plus 1, the same numbering as the redraw.
                last.rank = itemlist.IndexOf(first.Data)+1;
                last.Data = itemlist[itemlist.IndexOf(first.Data) - 1];
            }
            catch 
            {				
				return;
            }
            // Placed one view height above the former top view, because y grows upward while the
            // list runs downward.
            last.UITrans.localPosition = new Vector3(0, first.UITrans.localPosition.y + last.Height);
            // The scroll view's calculated-bounds flag is cleared after each layout change;
            // MoveDown does the same.
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
        }

        bool downState = false;
        /// <summary>
        /// 下滑
        /// </summary>
        void MoveDown()
        {
            if (downState || itemlist.Count == 0) return;
            downState = true;
            var first = _hotDongtaiItemPool.GetUnItem(0);
            var last = _hotDongtaiItemPool.GetUnItem(_hotDongtaiItemPool.Count - 1);
            // At the end of the loaded list, downState is reset only when the server reports more
            // entries. Otherwise it stays set, and MoveDown stops until UpdateHotMoveDown clears
            // it.
            if (last.Data == null || itemlist.IndexOf(last.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.DongtaiData.GetHasMore(_curDtType)) { downState = false; return; }
                return;
            }
            // Moves the top view to the pool's end and gives it the entry after the current bottom
            // one, placed at pos.
            _hotDongtaiItemPool.Remove(first);
            _hotDongtaiItemPool.Add(first);
            try
            {
                first.rank = itemlist.IndexOf(last.Data) + 1;
                first.Data = itemlist[itemlist.IndexOf(last.Data) + 1];
            }
            catch 
            {
				return;
            }
			first.UITrans.localPosition = pos;
			pos += Vector3.down * first.Height;
			_cachedView.ScrollView.mCalculatedBounds = false;
			downState = false;
		}
        public void UpdateHotMoveDown()
        {
            if (!_isInit || !_isOpen) return;
            // Clears downState so MoveDown can run again after it stopped at the end of the list.
            downState = false;
        }
        public void RefurbishPos()
        {
            // Pauses recycling in both directions and makes the next redraw start from entry 0.
            // Clearing every view's Data also keeps MoveUp from acting on stale entries.
            IsUnUp = true;
            IsUnDown = true;
            pos = Vector3.zero;
            if (_hotDongtaiItemPool.Count > 0)
            {
                _hotDongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _hotDongtaiItemPool.Count; i++)
            {
                UICtrlItemDongtaiList item = _hotDongtaiItemPool.GetItem(i);
                item.Data = null;
            }
            _cachedView.ScrollView.ResetPosition();

        }

        #endregion
        #region 热门动态活动+下拉刷新
        public void OnRefreshHandler()
        {
            if (_isInit && _cachedView != null)
            {
                // Opens the loading tip here; StopLoad closes it when the newest-list request
                // calls back.
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
                RefurbishPos();
                AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_curDtType, 0, StopLoad);
                _cachedView.ScrollView.DragToRefresh.NormalRefresh("_dongtai");
            }

        }

        private void UpdateHasMore()
        {
            // Turns drag-to-get-more on or off according to the data's has-more state for the
            // current type; when nothing is left, the refresh widget also shows its no-more state.
            if (AppManager.Instance.DongtaiData.GetHasMore(_curDtType))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            if (!_isInit || !_isOpen) return;
            // Refreshes every pooled view that shows the entry with this content type and id.
            foreach (var item in _hotDongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }



        /// <summary>
        /// Resets all three type buttons to the same default colour. When the type changes, it
        /// stores the new type and gives the matching button a different colour.
        /// </summary>
        private void ChangePanel(EDongtaiType type)
        {
            _cachedView.daybn.defaultColor = new Color(0.30980393f, 0.30980393f, 0.30980393f);
            _cachedView.weekbn.defaultColor = new Color(0.30980393f, 0.30980393f, 0.30980393f);
            _cachedView.monthbn.defaultColor = new Color(0.30980393f, 0.30980393f, 0.30980393f);
            if (_curDtType == type)
            {
                return;
            }
            _curDtType = type;
            switch (_curDtType)
            {
                case EDongtaiType.Day:
                    _cachedView.daybn.defaultColor = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                    break;
                case EDongtaiType.Week:
                    _cachedView.weekbn.defaultColor = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                    break;
                case EDongtaiType.Month:
                    _cachedView.monthbn.defaultColor = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                    break;
            }
        }

        public void OnMoreHandler()
        {
            // Pauses MoveDown until the extra entries are drawn, and keeps the redraw continuing
            // from the current top view.
            IsUnDown = true;
            IsUnUp = false;
            if (_hotDongtaiItemPool.Count > 0)
            {
                pos = _hotDongtaiItemPool.GetUnItem(0).UITrans.localPosition;
            }
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(_curDtType, 0, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void DragRefresh()
        {
            // Makes the next redraw rebuild from the first entry, then requests the newest list
            // and the small ad info.
            IsUnUp = true;
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_curDtType, 0, StopLoad);
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_dongtai");
        }
        /// <summary>
        /// Callback for newest-list requests; closes the loading tip and tells the scroll view the
        /// refresh data arrived.
        /// </summary>
        public void StopLoad()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        public void StopGetMoreLoad()
        {
            // Callback for get-more requests; tells the scroll view the data arrived and re-checks
            // whether more can be fetched.
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #endregion
        #region 按钮事件
        public void OnDayDongtaiClickHandler()
        {
            // Slides the title background under the chosen button (x -240, 0 or 240 for Day, Week
            // and Month), then switches the type and refreshes.
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0.0f, new Vector3(-240, -77.5f, 0));
            GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>();
            ChangePanel(EDongtaiType.Day);
            OnRefreshHandler();
        }

        public void OnWeekClickHandler()
        {
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0.0f, new Vector3(0, -77.5f, 0));
            GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>();
            ChangePanel(EDongtaiType.Week);
            OnRefreshHandler();
        }

        public void OnMonthDongtaiClickHandler()
        {
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0.0f, new Vector3(240, -77.5f, 0));
            GUIFrontUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>();
            ChangePanel(EDongtaiType.Month);
            OnRefreshHandler();
        }
        #endregion
        #region 上下左右滑动
        public override void SwipeLeftEvent()
        {
        }

        public override void SwipeRightEvent()
        {
        }
        #endregion
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            // After the base handling, passes the return key on to ShareManager's home-press
            // handling.
            ShareManager.Instance.AndroidHomePress();
        }
    }
}
