/*
 * Shows the comments the user has received, kept in DongtaiData under EDongtaiType.GetComment.
 * Opening empties that cached list, draws it, requests the newest page and shows a loading tip.
 * The update events redraw the list from pooled items, and a like event refreshes matching items
 * in place. IsJiaZai makes the redraw inside Open skip closing the tip, so the tip stays until the
 * next redraw. Drag refresh and get-more send requests whose callbacks end the scroll view's
 * loading state.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 我收到的评论列表
    /// </summary>
    [UICtrlBase]
    public class UICtrlGetCommentPanel : UICtrlViewRelateBase<UIViewGetCommentPanel>
    {
        private static UICtrlGetCommentPanel _instance;
        private UIItemPool<UICtrlItemDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();
        bool IsJiaZai = false;
        // 构造
        public UICtrlGetCommentPanel()
        {
        }

        // 属性
        public static UICtrlGetCommentPanel Instance
        {
            get
            {
                // Falls back to GUIManager's lookup when nothing is cached, then caches whatever
                // the lookup returns.
                UICtrlGetCommentPanel ins = (_instance == null) ? GUIManager.Instance.GetUI<UICtrlGetCommentPanel>() : _instance;
                _instance = ins;
                return ins;
            }
        }

        // 方法
        public override void Awake()
        {
            AddListener("OnUpdateGetCommentList", OnUpdateDongtaiList);
            AddListener("OnUpdateNewGetCommentList", OnUpdateNewDongtaiList);
            this.AddListener<EContentType, int>("OnDongtaiLikeUpdate", this.OnDongtaiLikeUpdate);
        }
        
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
           
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = this.DragRefresh;
            _cachedView.ScrollView.GetMoreAction = this.OnMoreHandler;
            return true;
        }
        
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }
            // Set before the redraw below so that it leaves the loading tip alone; that redraw
            // then clears the flag, and the next redraw closes the tip.
            IsJiaZai = true;
            // Emptying the cached list first makes the immediate redraw show no items instead of
            // stale ones until the newest page arrives.
            clear();
            OnUpdateDongtaiList();
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.GetComment, 0, null);

            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();

            // The same start position and clip offset are restored in OnReturnHandler, so each
            // opening begins at the top.
            _cachedView.ItemRoot.localPosition = new Vector3(0, -123, 0);
            _cachedView.ItemRoot.GetComponent<UIPanel>().clipOffset = new Vector2(0, -578);
            _cachedView.ScrollView.ResetPosition();
            return true;
        }
        private void OnUpdateNewDongtaiList()
        {
            if (!_isInit) return;
            OnUpdateDongtaiList();
            // After the newest page arrives, get-more is allowed again through isCanGetMore.
            _cachedView.ScrollView.isCanGetMore = true;
        }

        // 更新动态列表
        private void OnUpdateDongtaiList()
        {
            if (!_isInit) return;
            if (!IsJiaZai)
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();

            IsJiaZai = false;

            // The refresh header is hidden during the redraw and shown again only when the list
            // has items.
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            var dongtaiList = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.GetComment);
            int index = 0;
            Vector3 pos = Vector3.zero;
            _dongtaiItemPool.SetActive(false);
            // Loops to the larger of the pool size and the list size. For example, with 10 pooled
            // items and 6 entries, items 6 to 9 get null data; with 12 entries, the pool is asked
            // for 12 items.
            for (; index < _dongtaiItemPool.Count || index < dongtaiList.Count; index++)
            {
                UICtrlItemDongtaiList item = _dongtaiItemPool.GetItem(index, _cachedView.ItemRoot, pos);
                if (index < dongtaiList.Count)
                {
                    item.IsGetComment = true;
                    item.Data = dongtaiList[index];
                    pos += Vector3.down * item.Height;
                }
                else
                {
                    item.Data = null;
                }
            }

            if (dongtaiList.Count > 0)
            {
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
            }

            UpdateHasMore();
            _cachedView.ScrollView.UpdatePosition();
        }
        /// <summary>
        /// Empties the list object that DongtaiData returns for GetComment, rather than only this
        /// panel's rows.
        /// </summary>
        public void clear()
        {
            var dongtaiList = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.GetComment);
            dongtaiList.Clear();
        }
        /// <summary>
        /// An item is refreshed only when both its content type and its id match the liked entry.
        /// </summary>
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            var items = _dongtaiItemPool.ItemList;
            foreach (var item in items)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }
        // 是否有更多动态可加载
        private void UpdateHasMore()
        {
            if (AppManager.Instance.DongtaiData.GetHasMore(EDongtaiType.GetComment))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        //加载更多
        public void OnMoreHandler()
        {
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(EDongtaiType.GetComment, 0, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        //刷新
        public void DragRefresh()
        {
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.GetComment, 0, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_getcomment");

        }

        // 停止下拉更新
        private void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        // 停止上拉更新
        private void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        /// <summary>
        /// Also closes the loading tip, in case it is still showing when the user leaves.
        /// </summary>
        public void OnReturnHandler()
        {
            _cachedView.ItemRoot.localPosition = new Vector3(0, -123, 0);
            _cachedView.ItemRoot.GetComponent<UIPanel>().clipOffset = new Vector2(0, -578);
            _cachedView.ScrollView.ResetPosition();
            GUIFrontUIManager.Instance.CloseUI(this);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen) OnReturnHandler();
        }
    }
}
