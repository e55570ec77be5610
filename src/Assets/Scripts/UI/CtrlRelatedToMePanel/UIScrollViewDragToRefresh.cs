namespace E
{
    /// <summary>
    /// 带下拉刷新/上拉加载更多提示的滚动视图: 数据返回后收起提示
    /// </summary>
    public class UIScrollViewDragToRefresh : UIScrollView
    {
        /// <summary>
        /// 刷新成功的提示停留时间
        /// </summary>
        private const float FINISH_REFRESH_DELAY = 0.5f;

        /// <summary>
        /// 顶部刷新、底部加载更多的提示
        /// </summary>
        public UIViewDragToReferesh DragToRefresh;

        public override void CallBackAfterRecvRefreshData()
        {
            base.CallBackAfterRecvRefreshData();
            if (DragToRefresh != null)
            {
                DragToRefresh.StopRefreshLoad();
                Invoke("FinishRefresh", FINISH_REFRESH_DELAY);
            }
        }

        public override void CallBackAfterRecvGetMoreData()
        {
            base.CallBackAfterRecvGetMoreData();
            // 没有更多时保留"没有更多内容"的提示
            if (DragToRefresh != null && CanDragToGetMore)
            {
                DragToRefresh.StopGetMoreLoad();
            }
        }

        public override void CallBackFromTopAfterRecvGetMoreData()
        {
            base.CallBackFromTopAfterRecvGetMoreData();
            if (DragToRefresh != null)
            {
                DragToRefresh.StopGetMoreLoadFromTop();
            }
        }

        private void FinishRefresh()
        {
            if (DragToRefresh != null && !DragToRefresh.IsLoading)
            {
                DragToRefresh.FinishRefresh();
            }
        }
    }
}
