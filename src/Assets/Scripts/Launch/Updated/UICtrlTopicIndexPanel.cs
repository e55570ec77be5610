/*
 * Shows the list of popular topics. The first topic fills a large header with its title and big
 * image, and the rest become pooled rows stacked below it. Opening the panel requests the newest
 * topics and at once draws whatever TopicData already holds; the list is redrawn when the
 * OnUpdatePopularTopicInfo message arrives. Pull-to-refresh and pull-for-more both go through
 * TopicData requests whose callbacks tell the scroll view that loading has finished, and the
 * get-more path also checks again whether more pages exist.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    /// <summary>
    /// 全部话题面板
    /// </summary>
    public class UICtrlTopicIndexPanel : UICtrlViewRelateBase<UIViewTopicIndexPanel>
    {
        public override void Awake()
        {
            base.Awake();
            SetAnimInfoHomePageChildPageNew();
            AddListener("OnUpdatePopularTopicInfo", OnUpdateList);
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // The scroll view calls these when the user drags past the top or the bottom. Init
            // wires them once.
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
            AppManager.Instance.TopicData.SendGetNewestTopicsRequest();
            OnUpdateList();
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        private void OnUpdateNewVList()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateList();
        }

        /// <summary>
        /// Kept for the header click. It stays null until the list has at least one topic.
        /// </summary>
        private PopularTopicInfo _mainTopicInfo;
        private UIItemPool<UICtrlItemTopicList> _ItemPool = new UIItemPool<UICtrlItemTopicList>();
        private void OnUpdateList()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            // Deactivates the pooled rows before they are refilled from the current list.
            _ItemPool.SetActive(false);
            List<PopularTopicInfo> dataList = AppManager.Instance.TopicData.TopicList;

            if (dataList.Count > 0)
            {
                _mainTopicInfo = dataList[0];
                _cachedView.TopicLabel.text = dataList[0].title;
                ResourceManager.Instance.RetrieveUIMaterial(dataList[0].bigimage, _cachedView.TopicTexture);
                // The drag indicator is shown only when there is at least one topic.
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
            }

            // Rows start at index 1 because topic 0 sits in the header. Each row moves the next
            // one down by its own height: with heights 120 and 150, rows 1, 2 and 3 sit at y 0,
            // -120 and -270.
            int i = 1;
            UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
            for (; i < dataList.Count; i++)
            {
                UICtrlItemTopicList ict = _ItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                ict.Data = dataList[i];
                pos += UnityEngine.Vector3.down * ict.Height;
            }
            _cachedView.ScrollView.isCanGetMore = true;

            UpdateHasMore();

            _cachedView.ScrollView.UpdatePosition();
        }

        private void UpdateHasMore()
        {
            bool hasMore = AppManager.Instance.TopicData.HasMore;
            if (hasMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        /// <summary>
        /// 加载更多响应事件
        /// </summary>
        public void OnMoreHandler()
        {
            // The footer enters its loading state right after the request is sent, and
            // StopGetMoreLoad ends it.
            AppManager.Instance.TopicData.SendGetMoreTopicsRequest(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        /// <summary>
        /// 点击最新的大展示话题
        /// </summary>
        public void OnMainTopicsClickHandler()
        {
            if (_mainTopicInfo != null) InformationManager.Instance.OpenTopic(_mainTopicInfo.id);
        }

        /// <summary>
        /// Sends the same request as DragRefresh, but the indicator runs in its non-drag refresh
        /// mode.
        /// </summary>
        public void OnRefreshHandler()
        {
            AppManager.Instance.TopicData.SendGetNewestTopicsRequest(StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.NormalRefresh("_topic");
        }

        //刷新事件
        #region 
        //下拉刷新响应事件
        public void DragRefresh()
        {
            AppManager.Instance.TopicData.SendGetNewestTopicsRequest(StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_topic");
        }
        void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // HasMore is read again after each page, so the footer can switch to its no-more
            // state.
            UpdateHasMore();
        }
        #endregion
        /// <summary>
        /// 返回
        /// </summary>
        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this);
        }
        /// <summary>
        /// 安卓返回键
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            // The back press and swipe-left both end in OnReturnClickHandler, which closes this
            // panel.
            SwipeLeftEvent();
           
        }
        public override void SwipeLeftEvent()
        {
            OnReturnClickHandler();
        
        }

    }

}
