/*
 * Shows the user's exchange history as a list of pooled rows stacked vertically, refreshed by
 * pulling down and extended by pulling up. Opening the panel requests history from UserData, and
 * the "UpdateItemHistory" listener rebuilds the rows from the HistoryList goods. The refresh and
 * get-more callbacks end the scroll view's loading state. The has-more flag decides whether
 * further pull-ups are allowed.
 */
using UnityEngine;
using System;

namespace E
{
    /// <summary>
    /// 兑换List
    /// </summary>
	[UICtrlBase]
	public class UICtrlExchangeHistoryPanel : UICtrlViewRelateBase<UIViewExchangeHistoryPanel>
	{
		private UIItemPool<UICtrlExchangeHistoryList> _historyItemPool=new UIItemPool<UICtrlExchangeHistoryList>();

		public UICtrlExchangeHistoryPanel(){}

		public override void Awake ()
		{
			SetAnimInfoHomePageChildPageNew ();
			// Rows are rebuilt only when this event arrives; Open itself only issues the request.
			AddListener ("UpdateItemHistory", UpdateItemHistory);
		}
		
		public override bool Init ()
		{
			if (!base.Init ()) {
				return false;
			}
			_cachedView.uictrl = this;
			
			// These pull actions are wired once in Init, so drags reach DragRefresh and
			// OnMoreHandler.
			_cachedView.ScrollView.RefreshAction = DragRefresh;
			_cachedView.ScrollView.GetMoreAction = OnMoreHandler;
			return true;
		}
		
		public override bool Open (object value, bool ignoreAnim)
		{
			if (!base.Open (value, ignoreAnim)) {
				return false;
			}
			AppManager.Instance.UserData.GetMyExchangHistory();
			return true;
		}

		public void UpdateItemHistory ()
		{
			// Events that arrive before Init or while the panel is closed are dropped.
			if (!_isInit || !_isOpen) {
				return;
			}

			// Update New Data
			_historyItemPool.SetActive(false);
			var hbGoodsList = AppManager.Instance.UserData.GetHBGoodsByType(HBGoodsType.HistoryList);
			if(hbGoodsList.Count < 1){
				_cachedView.nullTrans.gameObject.SetActive(true);

				
				// An empty list returns before UpdateHasMore, leaving get-more unchanged.
				return;
			} else {
				_cachedView.nullTrans.gameObject.SetActive(false);
			}

			Vector3 pos =new Vector3(0f,0f,0f);
			for(int i=0;i<hbGoodsList.Count;i++)
			{
				// Each row starts below the summed heights of earlier rows: with heights 100 and
				// 120, the third row sits at y = -220.
				UICtrlExchangeHistoryList item=_historyItemPool.GetItem(i, _cachedView.ItemRoot,pos);
				item.Data=hbGoodsList[i];
				pos+=Vector3.down*item.Height;
			}
            UpdateHasMore();
		}

		public void OnReturnClickHandler ()
		{
			GUIFrontUIManager.Instance.CloseUI (this);
		}
		public void DragRefresh()
		{
			AppManager.Instance.UserData.GetMyExchangHistory(StopLoad);
			_cachedView.ScrollView.DragToRefresh.DragToRefresh("_duihuan");

		}
		public void OnMoreHandler()
		{
			AppManager.Instance.UserData.GetMoreMyExchangeHistory(StopGetMoreLoad);
			_cachedView.ScrollView.DragToRefresh.DragToGetMore();
		}

		public void StopLoad()
		{
			_cachedView.ScrollView.CallBackAfterRecvRefreshData();
		}
		
		public void StopGetMoreLoad()
		{
			_cachedView.ScrollView.CallBackAfterRecvGetMoreData();
           UpdateHasMore();
		}


        private void UpdateHasMore()
        {
            if (AppManager.Instance.UserData.HBGoodsHasMore(HBGoodsType.HistoryList))//获取更多
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                // Also turns off further pull-ups and shows the end-of-list state.
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }
		public override void SwipeLeftEvent ()
		{
			if (_isOpen) {
				OnReturnClickHandler ();
			}
		}
		
		public override void AndroidReturnEvent ()
		{
			SwipeLeftEvent ();
		}
	}
}
