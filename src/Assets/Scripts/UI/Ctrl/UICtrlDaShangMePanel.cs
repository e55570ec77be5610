/*
 * Shows a scrollable list of one of two record kinds, chosen on open from UserManager.DashangType.
 * Open sends a request for the first page. The list is rebuilt in OnUpdateDaShangMe when the
 * "OnUpdateDaShangMe" event fires. Pull-to-refresh and pull-for-more on the scroll view send
 * further requests. Their callbacks end the loading indicators, and UpdateHasMore turns off
 * pull-for-more once UserData reports no more data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlDaShangMePanel : UICtrlViewRelateBase<UIViewDaShangMePanel>
    {
        /// <summary>
        /// Kind of list shown; it is fixed in OnOpenPanelType on each open and passed to every data
        /// request.
        /// </summary>
        private DashangType _type;
        private UIItemPool<UICtrlItemDaShangList> _dashangItemPool = new UIItemPool<UICtrlItemDaShangList>();

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
            AddListener("OnUpdateDaShangMe", OnUpdateDaShangMe);
        }


        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // Connects the scroll view's pull gestures to the request methods below; this must
            // happen before the list is shown.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            OnOpenPanelType();
            AppManager.Instance.UserData.SendGetDaShangMeInfo(_type);
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        public void OnOpenPanelType()
        {
            if (UserManager.Instance.DashangType == DashangType.DashangMe)
            {
                _type = DashangType.DashangMe;
                _cachedView.topname.text = "打赏我的";
            }
            else
            {
                _type = DashangType.MyDashang;
                _cachedView.topname.text = "我的打赏";
            }
        }

        private void OnUpdateDaShangMe()
        {
            // The event can arrive before Init has created the view, so it is ignored until then.
            if (!_isInit)
            {
                return;
            }
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<ELikeInfo> eMyAttentionInfos = AppManager.Instance.UserData.GetDashangType(_type);
            var index = 0;
            var pos = Vector3.zero;
            _dashangItemPool.SetActive(false);
            // Runs to the larger of the pool size and the data count. Slots past the data get null
            // data, so rows left over from a longer earlier list are cleared. For example, with 5
            // pooled items and 3 records, items 3 and 4 are emptied.
            for (; index < _dashangItemPool.Count || index < eMyAttentionInfos.Count; ++index)
            {
                UICtrlItemDaShangList item = _dashangItemPool.GetItem(index, _cachedView.ItemRoot, pos);
                if (index < eMyAttentionInfos.Count)
                {
                    item.UnLinkTrans = false;
                    item.Data = eMyAttentionInfos[index];
                    // Rows stack downward by each item's own height, so rows of different heights
                    // do not overlap.
                    pos = pos + Vector3.down * item.Height;
                }
                else
                {
                    item.Data = null;
                }
            }
            UpdateHasMore();
            _cachedView.ScrollView.UpdatePosition();
        }
        private void UpdateHasMore()
        {
            if (AppManager.Instance.UserData.GetDashangHasMore(_type))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                // Shows the no-more state on the drag indicator once the server reports the list
                // is complete.
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnMoreHandler()
        {
            AppManager.Instance.UserData.SendGetMoreDaShangMeInfo(_type, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            AppManager.Instance.UserData.SendGetDaShangMeInfo(_type, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_GetMoreLikeMe");
        }

        private void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        private void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // Rechecks has-more after each extra page, because that page may have been the last.
            UpdateHasMore();
        }

        public void OnReturnHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this);
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnHandler();
            }
        }
    }
}
