/*
 * Shows the investment-reference article list in a scroll view that reuses a small pool of rows of
 * fixed height 220. Each row shows a different article as the list scrolls. Update calls
 * OnMoveUpdate every frame. When the top row scrolls far enough up, it is moved below the last
 * row; when the second row drops far enough down, the last row is moved above the first. The
 * shared cursor pos marks where the next bottom row goes. Refresh and get-more requests go to
 * InformationData. The "OnUpdateInvestmentReference" event rebuilds the rows from InvestmentList,
 * while the IsUnUp and IsUnDown flags pause recycling during reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlInvestmentReferencePanel : UICtrlViewRelateBase<UIViewInvestmentReferencePanel>
    {
        private static UICtrlInvestmentReferencePanel _instance = null;
        /// <summary>
        /// Page size passed to every list request. UpdateHasMore also uses it as the minimum list
        /// size before get-more dragging is allowed.
        /// </summary>
        private int REQUESTNUM = 15;
        /// <summary>
        /// Size of InvestmentList at the last rebuild, read by UpdateHasMore.
        /// </summary>
        private int count = 0;
        public static UICtrlInvestmentReferencePanel Instance
        {
            get
            {
                // Resolved lazily through GUIManager on first access and cached afterwards.
                return _instance == null ? _instance = GUIManager.Instance.GetUI<UICtrlInvestmentReferencePanel>() : _instance;
            }
        }
        private UIItemPool<UICtrlItemDataCollection> _announcementItemPool = new UIItemPool<UICtrlItemDataCollection>();
        /// <summary>
        /// Local position for the next row appended at the bottom. It moves down 220 for each row
        /// placed, and up 220 when MoveUp frees the bottom slot.
        /// </summary>
        private Vector3 pos = new Vector3();
        List<EArticleItem> itemlist;
        /// <summary>
        /// While true, OnMoveUpdate skips MoveDown. It is set for a reset or a pending get-more,
        /// and cleared at the end of each list rebuild.
        /// </summary>
        private bool IsUnDown = false;
        /// <summary>
        /// While true, OnMoveUpdate skips MoveUp and the next rebuild starts from index 0. It is
        /// set by RefurbishPos and DragRefresh.
        /// </summary>
        private bool IsUnUp = false;
        /// <summary>
        /// upState and downState guard MoveUp and MoveDown against running again before a move
        /// finishes.
        /// </summary>
        private bool upState = false;
        private bool downState = false;
        public override void Awake()
        {
            base.Awake();
            AddListener("OnUpdateInvestmentReference", OnUpdateInformationArticleList);
        }


        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;


            // Wires the scroll view's pull-to-refresh gesture to DragRefresh and its pull-for-more
            // gesture to OnAnnouncemetMoreHandler.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnAnnouncemetMoreHandler;

            return true;
        }



        public override bool Open(object value,bool ignoreAnim)
        {
            if (!base.Open(value,ignoreAnim))
                return false;
            _cachedView.ScrollView.ResetPosition();

            // RefurbishPos empties the rows and sets IsUnUp, so the list update that follows
            // OnRefreshHandler's request rebuilds from the first article.
            RefurbishPos();
            OnRefreshHandler();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;

            _cachedView.ScrollView.ResetPosition();
            // Clears the rows on close so stale articles are not shown when the panel reopens.
            RefurbishPos();
            return true;
        }

        public override void Update()
        {
            base.Update();
            // Recycling runs only while the panel exists and is open.
            if (_uiPanel == null || !_isOpen) return;
            OnMoveUpdate();
        }
        public void OnMoveUpdate()
        {
            // Recycling needs at least two rows, because both checks below read rows 0 and 1.
            if (_announcementItemPool.Count < 2)
            {
                return;
            }
            // Worked example: with the scroll at y 1300 and row 0 at -75, the value is 1300 - 75 -
            // 400 = 825, which is above 800, so the top row is moved to the bottom.
            float TempY = _cachedView.ScrollView.transform.localPosition.y + _announcementItemPool.GetUnItem(0).UITrans.localPosition.y - 400;
            if (TempY > 800)
            {
                if(IsUnDown)
                    return;
                MoveDown();
            }
            // Worked example: with the scroll at y -10 and row 1 at -295, the value is -10 - 295 +
            // 300 = -5, which is below 0, so the last row is moved above the first.
            TempY = _cachedView.ScrollView.transform.localPosition.y + _announcementItemPool.GetUnItem(1).UITrans.localPosition.y + 300;
            if (TempY < 0)
            {
                if (IsUnUp)
                    return;
                MoveUp();
            }
        }
        /// <summary>
        /// 所有item上移
        /// </summary>
        void MoveUp()
        {
            // Nothing is moved when the top row is empty.
            if (upState || itemlist.Count == 0 || _announcementItemPool.GetUnItem(0).Data == null)
                return;
            upState = true;

            UICtrlItemDataCollection item = _announcementItemPool.GetUnItem(_announcementItemPool.Count - 1);
            UICtrlItemDataCollection nextItem = _announcementItemPool.GetUnItem(0);
            // Stops when the top row already shows the first article, since there is nothing above
            // it.
            if(itemlist.IndexOf(nextItem.Data)==0)
            {
                upState = false;
                return;
            }
            _announcementItemPool.Remove(item);
            _announcementItemPool.Insert(0, item);
            // The bottom slot is freed, so the append cursor moves back up one row.
            pos += Vector3.up * (220);
            try
            {
                // The recycled row takes the article just before the one in the current top row.
                item.Data = itemlist[itemlist.IndexOf(nextItem.Data) - 1];
            }
            catch (Exception e)
            {
                return;
            }
            // Places the recycled row 220 above the current top row.
            item.UITrans.localPosition = new Vector3(0, nextItem.UITrans.localPosition.y + 220);

            // Clearing mCalculatedBounds makes the scroll view recompute its content bounds after
            // a row moves.
            _cachedView.ScrollView.mCalculatedBounds = false;
            
            upState = false;
            downState = false;

        }
        /// <summary>
        /// 所有item下移
        /// </summary>
        void MoveDown()
        {
            if (downState || itemlist.Count == 0)
                return;
            downState = true;

            UICtrlItemDataCollection item = _announcementItemPool.GetUnItem(0);
            UICtrlItemDataCollection nextItem = _announcementItemPool.GetUnItem(_announcementItemPool.Count - 1);
            // At the end of the loaded list nothing is recycled. If the server reports more,
            // downState is cleared so a later frame can try again. Otherwise downState stays set
            // and MoveDown is blocked until StopGetMoreLoad clears it.
            if (nextItem.Data == null || itemlist.IndexOf(nextItem.Data) == itemlist.Count-1)
            {
                if (AppManager.Instance.InformationData.InvestmentHasMore)
                {
                    downState = false;
                    return;
                }
                else
                {
                    return;
                }
            }
            _announcementItemPool.Remove(item);
            _announcementItemPool.Add(item);
            try
            {
                // The recycled row takes the article just after the one in the current bottom row.
                item.Data = itemlist[itemlist.IndexOf(nextItem.Data) + 1];
            }
            catch (Exception e)
            {
                return;
            }
            // The row goes into the slot pos points at, then the cursor moves one row further
            // down.
            item.UITrans.localPosition = pos;
            pos += Vector3.down * (220);

            _cachedView.ScrollView.mCalculatedBounds = false;
            
            downState = false;

        }
        /// <summary>
        /// Resets the list to its initial state. Both recycling flags are set, the cursor goes back
        /// to (0, -75) and row 0 is placed there. Every row's Data is set to null, which hides each
        /// row through its UpdateItem.
        /// </summary>
        public void RefurbishPos()
        {
            IsUnUp = true;
            IsUnDown = true;
            pos = new Vector3(0, -75, 0);
            if (_announcementItemPool.Count > 0)
            {
                _announcementItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _announcementItemPool.Count; i++)
            {
                UICtrlItemDataCollection item = _announcementItemPool.GetItem(i);
                item.Data = null;
            }
        }
        void OnUpdateInformationArticleList()
        {
            // Events that arrive before Init or while the panel is closed are ignored.
            if (!_isInit || !_isOpen) return;
            if (_announcementItemPool.Count > 0)
            {
                // Keeps the current top-row position so a rebuild after get-more continues from
                // where the rows are.
                pos = _announcementItemPool.GetItem(0).UITrans.localPosition;
            }
            _announcementItemPool.SetActive(false);
            _cachedView.ScrollView.isCanGetMore = true;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            itemlist = AppManager.Instance.InformationData.InvestmentList;
            count = itemlist.Count;
            int startIndex = 0;
            // Finds, by Id, the article shown in the top row, so the rebuild starts from it. For
            // example, if it matches index 5, rows are refilled with articles 5 onward.
            if (_announcementItemPool.Count > 0&&_announcementItemPool.GetUnItem(0).Data!=null)
            {
                foreach (EArticleItem item in itemlist)
                {
                    if (item.Id == _announcementItemPool.GetUnItem(0).Data.Id)
                    {
                        startIndex = itemlist.IndexOf(item);
                        break;
                    }
                }
            }
            if (IsUnUp)
            {
                startIndex = 0;
            }
            // A rebuild from the first article always starts at the top slot, y -75.
            if (startIndex == 0)
            {
                pos = new Vector3(0, -75, 0);
            }
            // Fills at most 20 rows. Existing pool rows are reused in order, and rows beyond the
            // pool size are created and added. Each placed row moves pos down 220.
            for (int i = 0; startIndex < itemlist.Count && i < 20; i++, startIndex++)
            {
                if (i < _announcementItemPool.Count)
                {
                    var item = new UICtrlItemDataCollection();
                    if (IsUnUp)
                    {
                        item = _announcementItemPool.GetItem(i);
                        // In this branch startIndex starts at 0, so itemlist[i] is the same
                        // article as itemlist[startIndex].
                        item.Data = itemlist[i];
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * 220;
                    }
                    else
                    {
                        item = _announcementItemPool.GetUnItem(i);
                        if (item.Data == null)
                        {
                            item.Data = itemlist[startIndex];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * 220;
                        }
                        else
                        {
                            item.Data = itemlist[startIndex];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * 220;
                        }
                        item.Visible = true;
                    }
                }
                else
                {
                    var item = new UICtrlItemDataCollection();
                    item.Init(_cachedView.AnnouncementRoot, pos);
                    EArticleItem data = itemlist[startIndex];
                    item.Data = data;
                    pos += Vector3.down * 220;
                    _announcementItemPool.Add(item);
                }

            }
            // The rebuild has placed every row, so recycling resumes in both directions.
            IsUnUp = false;
            IsUnDown = false;
            UpdateHasMore();
            // Lists with fewer than 7 articles disable scrolling and pull-to-refresh. Longer lists
            // turn both on and update the scroll position.
            if (itemlist.Count < 7)
            {
                _cachedView.ScrollView.enabled = false;
                _cachedView.ScrollView.CanDragToRefresh = false;
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.ScrollView.CanDragToRefresh = true;
                _cachedView.ScrollView.enabled = true;
                _cachedView.ScrollView.UpdatePosition();
            }
        }


        void UpdateHasMore()
        {
            // Get-more is allowed only when the server reports more and the last list had at least
            // REQUESTNUM articles. For example, 12 articles with REQUESTNUM 15 disables it and
            // shows the no-more state.
            if (AppManager.Instance.InformationData.InvestmentHasMore && count >= REQUESTNUM)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnAnnouncemetMoreHandler()
        {
            // Pauses downward recycling until the next list rebuild, and keeps the top-row
            // position so rows are refilled from there.
            IsUnDown = true;
            if (_announcementItemPool.Count > 0)
            {
                pos = _announcementItemPool.GetUnItem(0).UITrans.localPosition;
            }
            AppManager.Instance.InformationData.GetMoreInvestmentReferenceList(0, REQUESTNUM, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void OnRefreshHandler()
        {
            AppManager.Instance.InformationData.GetNewInvestmentReferenceList(0, REQUESTNUM,  StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.NormalRefresh("_investmentreference");
        }

        public void DragRefresh()
        {
            // Makes the rebuild triggered by this refresh start again from the first article.
            IsUnUp = true;
            AppManager.Instance.InformationData.GetNewInvestmentReferenceList(0, REQUESTNUM, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_investmentreference");
        }

        public void StopRefreshLoad()
        {

            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        public void StopGetMoreLoad()
        {
            // Clears downState, which MoveDown may have left set at the end of the list, then
            // re-evaluates whether get-more stays enabled.
            downState = false;
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #region Event
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();

        }

        public void OnReturnClick()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlInvestmentReferencePanel>(false);
        }



        public override void SwipeLeftEvent()
        {
            // Closes the panel when it is initialized or open.
            if (_isInit || _isOpen)
            {
                OnReturnClick();
            }
        }
        #endregion

    }
}
