/*
 * Shows the Tome feed list. It is rebuilt from the feed data when either of two update events
 * fires, and single items are refreshed when a like update names their type and id. Open resets
 * the item root's position, clears the Tome list, draws the empty state, requests the newest
 * entries and shows the loading tip. Pull-to-refresh requests the newest entries again and pull-up
 * requests more, each with a callback that ends the scroll view's loading state. The IsJiaZai flag
 * makes the first rebuild after Open leave the loading tip up, so only a later rebuild closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlGetRelatedTomePanel : UICtrlViewRelateBase<UIViewGetRelatedTomePanel>
    {
        #region Fields

        private static UICtrlGetRelatedTomePanel  _instance;

        UIItemPool<UICtrlItemDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();

        /// <summary>
        /// True from Open until the next rebuild; while it is true, the rebuild keeps the loading
        /// tip open.
        /// </summary>
        private bool IsJiaZai;
        #endregion

        #region UICtrlBase overrides
        public static UICtrlGetRelatedTomePanel Instance
        {
            get { return _instance == null ? _instance = GUIManager.Instance.GetUI<UICtrlGetRelatedTomePanel>() : _instance; }
        }
        public override void Awake()
        {
            // "OnUpdateNewRelatedTome" only rebuilds the list, while "OnUpdateRelatedTome"
            // rebuilds and also sets isCanGetMore.
            AddListener("OnUpdateNewRelatedTome", OnUpdateDongtaiList);
            AddListener("OnUpdateRelatedTome", OnUpdateNewDongtaiList);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);

        }

        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool  Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // Moves the item root toward (0, -123, 0) with strength 10000, resetting the scroll
            // position before the list is redrawn.
            SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new Vector3(0, -123, 0), 10000);
            IsJiaZai = true;
            // Clears the Tome list and rebuilds at once, so the no-content tip shows. This first
            // rebuild clears IsJiaZai without closing the loading tip.
            clear();
            OnUpdateDongtaiList();
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.Tome, 0, null);
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            return true;
        }
       
        void OnUpdateNewDongtaiList()
        {
            if (!_isInit)
                return;
            OnUpdateDongtaiList();
            // Set after the rebuild, so only this event turns isCanGetMore on.
            _cachedView.ScrollView.isCanGetMore = true;
        }

        void OnUpdateDongtaiList()
        {
            if (!_isInit)
                return;
            // Closes the loading tip on every rebuild except the first one after Open.
            if (!IsJiaZai)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            }
            IsJiaZai = false;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<EDongtaiItem> itemList = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.Tome);
            // The no-content tip shows exactly when the list is empty.
            if (itemList.Count == 0)
            {
                _cachedView.notip.SetActive(true);
            }
            else
            {
                _cachedView.notip.SetActive(false);
            }

            int i = 0;
            // Items stack downward from the origin, each moving the next slot down by its own
            // height; for example, heights 200 and 150 put the third item at y -350.
            Vector3 itemPos = Vector3.zero;
            _dongtaiItemPool.SetActive(false);
            // Loops to the larger of the pool size and the list count, so spare pooled items get
            // null data.
            for (; i < _dongtaiItemPool.Count || i < itemList.Count; i++)
            {
                UICtrlItemDongtaiList item = _dongtaiItemPool.GetItem(i, _cachedView.ItemRoot, itemPos);
                if (i < itemList.Count)
                {
                    item.IsGetComment = true;
                    item.Data = itemList[i];
                    itemPos += Vector3.down * item.Height;
                }
                else
                {
                    item.Data = null;
                }
            }
            if (itemList.Count > 0)
            {
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
            }
            UpdateHasMore();
            // Repositions the scroll view after all items are placed.
            _cachedView.ScrollView.UpdatePosition();
        }
        public  void clear()
        {
            List<EDongtaiItem> itemList = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.Tome);
            itemList.Clear();
        }

        /// <summary>
        /// Refreshes only pooled items whose data matches both the content type and the id; items
        /// with null data are skipped.
        /// </summary>
        void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            foreach (var item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Sets CanDragToGetMore in both directions, so getting more is turned back on whenever the
        /// data reports more.
        /// </summary>
        void UpdateHasMore()
        {
            if (AppManager.Instance.DongtaiData.GetHasMore(EDongtaiType.Tome))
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
            // StopGetMoreLoad ends the get-more state and checks again whether more entries
            // remain.
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(EDongtaiType.Tome, 0, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.Tome, 0, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_getRelatedTome");
        }

        void StopRefreshLoad()
        {
            // Ends only the refresh loading state; the more-data state is left to the next
            // rebuild.
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        public void OnReturnHandler()
        {
            // Also closes the loading tip in case it is still showing from Open.
            GUIFrontUIManager.Instance.CloseUI(this);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();

        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
                OnReturnHandler();
        }

        #endregion
    }
}
