/*
 * Shows the feed entries the user has liked, kept in DongtaiData under EDongtaiType.MeLike, as a
 * pooled scroll list with pull-to-refresh and pull-for-more. Open draws whatever is cached,
 * requests the newest entries and shows a loading tip. The two update events redraw the list and
 * close the tip, and the like-update event refreshes only rows showing the changed entry. Drag
 * callbacks pass handlers that end the scroll view's loading state. The return button goes back to
 * the user info panel through UserManager.
 */
using System.Collections.Generic;
using UnityEngine;
namespace E
{
    [UICtrlBase]
    public class UICtrlMeLikeListPanel : UICtrlViewRelateBase<UIViewMeLikeListPanel>
    {
        private static UICtrlMeLikeListPanel _instance;
        public static UICtrlMeLikeListPanel Instance
        {
            get
            {
                // Fetches the panel from GUIManager on first use and caches it. A null result
                // leaves the cache empty, so the lookup is retried on the next access.
                UICtrlMeLikeListPanel instance = (_instance == null) ? GUIManager.Instance.GetUI<UICtrlMeLikeListPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }
        #region Awake
        public UICtrlMeLikeListPanel()
        {
        }

        public override void Awake()
        {
            AddListener("OnUpdateMeLikeiList", OnUpdateMeLikeiList);
            AddListener("OnUpdateNewMeLikeList", OnUpdateNewMeLikeList);
        
            //刷新点赞
            this.AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
        }
        #endregion
        #region Init
        public override bool Init()
        {
            if (!base.Init())
                return false;
            // Init places the panel under UserManager's UI root.
            _uiTrans.parent = UserManager.Instance.UITrans;
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        UIItemPool<UICtrlItemDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();
        bool IsJiaZai = false;
        public override bool Open(object value, bool ignoreAnim)
        {   
            if (!base.Open(value, ignoreAnim))
                return false;
            // Open does not clear the list, so cached entries show until the newest ones arrive.
            // The flag keeps the redraw below from closing the loading tip that is opened after
            // it.
            IsJiaZai = true;
            OnUpdateMeLikeiList();           
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.MeLike);
            _cachedView.ScrollView.ResetPosition();
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            return true;
        }
        private void OnUpdateNewMeLikeList()
        {
            if (!_isInit)
                return;
            OnUpdateMeLikeiList();
        }
        //动态为空 不能拖动了
        void Nomove()
        {
            // Same lower-edge test as the like-me panel, but it returns early unless there are at
            // least two children at each level. For example, a last child at y -1000 with sprite
            // height 100 gives -1100 and turns scrolling off.
            var count = _uiTrans.GetChild(1).childCount;
            if (_uiTrans.GetChild(1).childCount <= 1)
                return;
            Transform go1 = _uiTrans.GetChild(1).GetChild(count - 1);
            if (go1.childCount <= 1)
                return;
            var pos = go1.localPosition.y - go1.GetChild(0).GetComponent<UISprite>().height;
            if (pos >= -1130)
            {
                this._cachedView.ScrollView.enabled = false;
            }
            else
            {
                this._cachedView.ScrollView.enabled = true;
            }
        }

        void OnUpdateMeLikeiList()
        {
            
            if (!_isInit)
                return;
            //关闭加载提示
            if(!IsJiaZai)
             {
                    GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
             }
            IsJiaZai = false;
            this._cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<EDongtaiItem> items = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.MeLike);
            int count = 0;
            Vector3 pos = Vector3.zero;
            _dongtaiItemPool.SetActive(false);
            // Visits the larger of pool size and entry count. Rows past the entries get null Data
            // and do not advance the layout, so only real entries shift the next row down by their
            // Height.
            for (; count < _dongtaiItemPool.Count || count < items.Count; ++count)
            {
                UICtrlItemDongtaiList item = _dongtaiItemPool.GetItem(count, _cachedView.ItemRoot, pos);
                if (count < items.Count)
                {
                    item.Data = items[count];
                    pos += Vector3.down * item.Height;
                }
                else
                {
                    item.Data = null;
                }
            }
            if (items.Count>0)
            {
                this._cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
            }
            UpdateHasMore();
            _cachedView.ScrollView.UpdatePosition();
            Nomove();
        }   
        public void clear()
        {
            // Empties the list object returned for the MeLike type, so the next redraw shows no
            // rows until it is refilled.
            List<EDongtaiItem> items = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.MeLike);
            items.Clear();        
        }
        #endregion
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            // Rows with null Data, the spare pooled rows, are skipped. Every row whose entry
            // matches both type and id is updated, so duplicate rows are all refreshed.
            foreach(UICtrlItemDongtaiList item in _dongtaiItemPool.ItemList)
            {
                if(item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();  
                }
            }
        }
        #region CallBack
        void UpdateHasMore()
        {
            if (AppManager.Instance.DongtaiData.GetHasMore(EDongtaiType.MeLike))
                _cachedView.ScrollView.CanDragToGetMore = true;
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }
        public void OnMoreHandler()
        {
            // StopGetMoreLoad ends the loading state and rechecks GetHasMore once the reply comes
            // back.
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(EDongtaiType.MeLike, 0,StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void DragRefresh()
        {
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.MeLike,0,StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_getNewestDongtai");
        }

        void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #endregion
        #region OnClick
        public void OnReturnHandler()
        {
            // Closing the loading tip also covers the case where the list request had not answered
            // yet.
            UserManager.Instance.ReturnUserInfoPanel();
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }
        #endregion
        /// <summary>
        /// The Android back key is handled as a left swipe, which returns only while the panel is
        /// open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (this._isOpen)
                OnReturnHandler();
        }
    }
}
