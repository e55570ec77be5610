/*
 * Shows the user's own feed items from DongtaiData in a scroll view, laying out every entry in one
 * pass from a reusable pool. Open rebuilds from cached data, requests the newest list and opens a
 * loading tip. The list-update events rebuild again and close that tip. The pull-down and pull-up
 * gestures request the newest items or more items, and the has-more flag from DongtaiData turns
 * get-more on or off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMyDongtaiListPanel : UICtrlViewRelateBase<UIViewMyDongtaiListPanel>
    {
        public UICtrlMyDongtaiListPanel()
        {
 
        }

        #region 重载ICtrlInterface
        private UIItemPool<UICtrlItemDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();
        private static UICtrlMyDongtaiListPanel _instance;
        /// <summary>
        /// True only between Open and its own synchronous rebuild. This keeps that first rebuild
        /// from closing the loading tip that Open opens just after it.
        /// </summary>
        private bool IsJiaZai;

        /// <summary>
        /// Looked up from GUIManager on first use and cached after that.
        /// </summary>
        public static UICtrlMyDongtaiListPanel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlMyDongtaiListPanel>();
                }
                return _instance;
            }
        }

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();

            AddListener("OnUpdateMyDongtaiList", OnUpdateDongtaiList);
            AddListener("OnUpdateMyNewDongtaiList", OnUpdateNewDongtaiList);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _uiTrans.parent = UserManager.Instance.UITrans;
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

            // The order matters. The flag is set before the rebuild so the rebuild leaves the tip
            // alone, and the tip opens last so the next update event can close it.
            IsJiaZai = true;
            OnUpdateDongtaiList();
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.My);
            _cachedView.ScrollView.ResetPosition();
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();

            return true;
        }

        private void OnUpdateNewDongtaiList()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateDongtaiList();
        }

        private void OnUpdateDongtaiList()
        {
            if (!_isInit)
            {
                return;
            }
            if (!IsJiaZai)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            }
            IsJiaZai = false;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<EDongtaiItem> itemlist = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.My);
            int i = 0;
            Vector3 pos = Vector3.zero;
            _dongtaiItemPool.SetActive(false);
            // Loops up to the larger of pool size and list size, and rows past the list get null
            // data. Example: a pool of 8 and a list of 5 leaves rows 5 to 7 empty.
            for (; i < _dongtaiItemPool.Count || i < itemlist.Count; i++)
            {
                var item = _dongtaiItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                if (i < itemlist.Count)
                {
                    item.Data = itemlist[i];
                    pos += Vector3.down * item.Height;
                    // The drag-to-refresh indicator is shown again only when at least one entry
                    // exists.
                    _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
                }
                else
                {
                    item.Data = null;
                }
            }
            UpdateHasMore();
            _cachedView.ScrollView.UpdatePosition();
        }

        /// <summary>
        /// Redraws every pooled row whose content type and id match the item whose like state
        /// changed.
        /// </summary>
        private void OnDongtaiLikeUpdate(EContentType type, int id)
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
        /// With no more pages on the server, get-more is disabled and the indicator shows the
        /// no-more state.
        /// </summary>
        private void UpdateHasMore()
        {
            if (AppManager.Instance.DongtaiData.GetHasMore(EDongtaiType.My))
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
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(EDongtaiType.My, 0, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.My, 0, StopRefreshLoad);
            // Starts the refresh indicator with the key "_dongtaiLike". StopRefreshLoad ends the
            // refresh state when the request calls back.
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_dongtaiLike");
        }

        private void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        private void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        /// <summary>
        /// Closes the loading tip as well, so it does not stay on screen if the user leaves before
        /// data arrives.
        /// </summary>
        public void OnReturnHandler()
        {
            UserManager.Instance.ReturnUserInfoPanel();
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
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
