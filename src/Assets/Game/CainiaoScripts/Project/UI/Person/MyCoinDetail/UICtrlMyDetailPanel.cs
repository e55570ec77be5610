/*
 * Runs the coin detail page, a single-column list of entries from UserData.MyCoinDetailList with
 * pull-to-refresh and load-more. Open calls RefreshPanel, which draws whatever list is cached,
 * resets the scroll and requests the details again. The OnUpdateMyDetail listener redraws the
 * list. The refresh and get-more callbacks end the scroll view's loading state and update whether
 * more entries can be loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMyDetailPanel : UICtrlViewRelateBase<UIViewMyDetailPanel>
    {
        public UICtrlMyDetailPanel()
        {
 
        }

        #region 重载ICtrlInterface
        private UIItemPool<UICtrlItemCoinDetailList> _itemPools = new UIItemPool<UICtrlItemCoinDetailList>();

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();

            this.AddListener("OnUpdateMyDetail", OnUpdateMyDetail);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        #endregion

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!(base.Open(value, ignoreAnim)))
            {
                return false;
            }
            RefreshPanel();
            return true;
        }

        public override void RefreshPanel()
        {
            base.RefreshPanel();
            if (!_isInit)
            {
                return;
            }
            // Draws the list UserData already holds before the new request is sent.
            OnUpdateMyDetail();
            _cachedView.ScrollView.ResetPosition();
            AppManager.Instance.UserData.SendGetMyCoinDetail();
        }

        public void OnUpdateMyDetail()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // Items stack downward from y -2, each placed below the last by that item's own
            // Height. For example, heights of 100 and 120 give y values of -2, -102 and -222.
            Vector3 pos = new Vector3(0f, -2f, 0f);
            List<EMyCoinDetailInfo> itemlist = AppManager.Instance.UserData.MyCoinDetailList;
            int i = 0;
            // Hides all pooled items first, so entries beyond the current count stay hidden.
            _itemPools.SetActive(false);
            for (; i < itemlist.Count; i++)
            {
                var item = _itemPools.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = itemlist[i];
                pos += Vector3.down * item.Height;
            }
            UpdateHasMore();
        }

        public void DragRefresh()
        {
            AppManager.Instance.UserData.SendGetMyCoinDetail(StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_interlocution");
        }

        public void OnMoreHandler()
        {
            AppManager.Instance.UserData.SendGetMoreMyCoinDetail(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
            // Unlike StopGetMoreLoad, this does not check _isInit before touching the view.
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

        private void UpdateHasMore()
        {
            // Uses the MyDetailMore flag on UserData. When it is false, dragging stops asking for
            // more and the no-more state is shown.
            if (AppManager.Instance.UserData.MyDetailMore)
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
            GUIFrontUIManager.Instance.CloseUI(this);
        }

        public override void AndroidReturnEvent()
        {
            // The Android back button behaves like a left swipe and closes the panel only while it
            // is open.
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
