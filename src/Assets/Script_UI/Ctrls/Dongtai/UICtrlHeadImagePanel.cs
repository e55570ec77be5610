/*
 * Shows a scrolling list of reward entries for one item, identified by an id and content type that
 * are read from the shared DongtaiData when the panel refreshes. Open sends the request and then
 * draws whatever list is already cached. Later redraws come through the "UpdateHeadImage" event.
 * Pull-to-refresh and drag-to-load-more send the same id and type, and their callbacks end the
 * scroll view's loading state. UpdateHasMore decides whether further pages can be dragged in. Init
 * must succeed first, since the refresh and redraw paths return early until the panel is
 * initialised.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace E
{
    [UICtrlBase()]
    public class UICtrlHeadImagePanel : UICtrlViewRelateBase<UIViewHeadImagePanel>
    {
        /// <summary>
        /// Copied from DongtaiData in RefreshPanel and reused by every later request and lookup, so
        /// they hold defaults until the panel is refreshed while open.
        /// </summary>
        int orderId;
        EContentType orderType;
        public UICtrlHeadImagePanel()
        {
        }

        /// <summary>
        /// Pooled row items are reused across redraws, and pool index i shows list entry i.
        /// </summary>
        UIItemPool<UICtrlItemDaShangList> _headItemPool = new UIItemPool<UICtrlItemDaShangList>();

        public override void Awake()
        {
            base.Awake();
            // Lets the data side trigger a redraw by raising this event name.
            AddListener("UpdateHeadImage",UpdateItem);
        }
        public override bool Init()
        {
            if(!base.Init()) return false;
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = this.OnDragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim)) return false;
            // The request goes out first, and UpdateItem then draws the already cached list until
            // the event redraws it.
            RefreshPanel();
            UpdateItem();
            return true;
        }
        public override void RefreshPanel()
        {
            if (!_isInit || !_isOpen) return;
            base.RefreshPanel();
            orderType = AppManager.Instance.DongtaiData.HeadImageType;
            orderId = AppManager.Instance.DongtaiData.HeadImageId;
             // No callback is passed, so no scroll-view loading state waits on this reply.
             AppManager.Instance.DongtaiData.SendHeadImageRequest(orderId, orderType, null);
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;
            _headItemPool.SetActive(false);
            return true;
        }

        public void UpdateItem()
        {
            if (!_isInit) return;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<EDashangInfo> dashangInfoList = AppManager.Instance.DongtaiData.GetHeadImageListByUid(orderType, orderId);
            int dashangIndex = 0;
            Vector3 pos = Vector3.zero;
            // Every pooled item is hidden first; GetItem in the loop reactivates the indices it
            // hands out.
            _headItemPool.SetActive(false);
            // Runs to the larger of pool size and list size so leftover rows get cleared; for
            // example, with pool 5 and list 3, indices 0-2 get data and 3-4 get null.
            for (; dashangIndex < _headItemPool.Count || dashangIndex < dashangInfoList.Count; dashangIndex++)
            {
                UICtrlItemDaShangList item = _headItemPool.GetItem(dashangIndex, _cachedView.ItemRoot, pos);
                if (dashangIndex < dashangInfoList.Count)
                {  
                    item.UnLinkTrans = true;
                    item.Dashang = dashangInfoList[dashangIndex];
                    // Stacks rows downward by each filled row's height; cleared rows do not
                    // advance the position.
                    pos += Vector3.down * item.Height;
                }
                else
                {
                    item.Data = null;
                }

            }
            UpdateHasMore();
        }

        void UpdateHasMore()
        {
            // Whether more pages exist for this id and type decides if dragging to load more is
            // allowed.
            if (AppManager.Instance.DongtaiData.GetMoreHeadImage(orderType, orderId))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnMoreHandler()
        {
            // StopGetMoreLoad ends the loading state and rechecks whether more pages remain.
            AppManager.Instance.DongtaiData.SendMoreHeadImageRequest(orderId,orderType, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void OnDragRefresh()
        {
            AppManager.Instance.DongtaiData.SendHeadImageRequest(orderId,orderType, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_headimage");
        }
        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();		
        }
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // Rechecked because the page just received may have been the last.
            UpdateHasMore();
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        /// <summary>
        /// Android back behaves like a left swipe, closing the panel only while it is open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

    }
}
