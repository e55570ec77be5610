/*
 * Shows the data collection as a vertically scrolling article list backed by
 * InformationData.DataCollection. Open asks for the newest 15 entries and draws the cached list
 * straight away, and the list is rebuilt whenever the "UpdateDataCollectionPanel" event fires. At
 * most 15 row objects exist, spaced 220 apart. Each Update moves rows that scroll out of view to
 * the other end and rebinds them to the neighbouring entry. Pull-down refresh and pull-up
 * load-more each request batches of 15, with callbacks that end the scroll view's loading state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace E
{
	[UICtrlBase]
	public class UICtrlDataCollectionPanel : UICtrlViewRelateBase<UIViewDataCollectionPanel>
	{
        private UIItemPool<UICtrlItemDataCollection> ItemPool = new UIItemPool<UICtrlItemDataCollection>();

        /// <summary>
        /// Rows in on-screen order, top first; recycling rotates this list so index 0 stays the
        /// topmost row.
        /// </summary>
        private List<UICtrlItemDataCollection> itemList = new List<UICtrlItemDataCollection>();
        List<EArticleItem> itemsinfo;
        /// <summary>
        /// Offset between scroll position and row positions in OnMoveUpdate; set to -200 in Init.
        /// </summary>
        private float beginPos;

        public UICtrlDataCollectionPanel() : base() 
        {
        }

        public override void Awake()
        {
            AddListener("UpdateDataCollectionPanel", UpdateDataCollection);
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            beginPos = -200;
			_cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
			return true;
		}

		public override bool Open(object value, bool ignoreAnim)
		{
			if ( !base.Open(value, ignoreAnim) )
			{
				return false;
			}
            _cachedView.ScrollView.ResetPosition();
            // Passes no callback; the next line draws what is already cached, and later data
            // arrives through the event listener.
            AppManager.Instance.InformationData.SendNewDataCollectionRequest(15, null);
            UpdateDataCollection();
			return true;
		}

		public override bool Close(bool ignoreAnim)
		{
			return base.Close(ignoreAnim);
		}
        public override void Update()
        {
            base.Update();
            if (!_isInit)
            {
                return;
            }
            OnMoveUpdate();
        }

        public void OnMoveUpdate()
        {
            if (itemList.Count < 2)
                return;
            // E.g. scroll y 300, beginPos -200 and top row y -200 give 300 + 200 - 200 - 400 =
            // -100, so nothing moves yet.
            float dis = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[0].UITrans.localPosition.y - 400;
            if (dis > 0)
            {
                MoveDown();
            }
            // When the second row comes within 400 of the top, the bottom row moves above the
            // first.
            dis = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
            if (dis < 400)
            {
                MoveUp();
            }
        }

        private void MoveUp()
        {
            if (itemsinfo.Count == 0 )
                return;
            UICtrlItemDataCollection Up = itemList[itemList.Count - 1];
            UICtrlItemDataCollection Down = itemList[0];
            // Stops once the top row already shows the first entry.
            if (itemsinfo.IndexOf(Down.Data) == 0)
                return;
            // Rows are 220 apart, the same spacing used when they are created.
            Up.UITrans.localPosition = new Vector3(0, Down.UITrans.localPosition.y + 220);
            itemList.Remove(Up);
            itemList.Insert(0,Up);
            // A failed lookup is swallowed, and the bounds are then left as they were.
            try
            {
                Up.Data = itemsinfo[itemsinfo.IndexOf(Down.Data) - 1];
            }
            catch
            {
                return;
            }
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        private void MoveDown()
        {
            if (itemsinfo.Count == 0)
                return;
            UICtrlItemDataCollection Up = itemList[0];
            UICtrlItemDataCollection Down = itemList[itemList.Count - 1];
            // Stops once the bottom row already shows the last entry.
            if (itemsinfo.IndexOf(Down.Data) == itemsinfo.Count - 1)
            {
                return;
            }
            Up.UITrans.localPosition = new Vector3(0, Down.UITrans.localPosition.y - 220);
            itemList.Remove(Up);
            itemList.Add(Up);
            Up.Data = itemsinfo[itemsinfo.IndexOf(Down.Data) + 1];
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        private void UpdateDataCollection()
        {
            if (!_isInit)
            {
                return;
            }
            itemsinfo = AppManager.Instance.InformationData.DataCollection;
            int startIndex = 0;
            // New rows continue 220 below the last existing row, or start at the root when there
            // are none.
            Vector3 pos = itemList.Count > 0 ? itemList[itemList.Count - 1].UITrans.localPosition + Vector3.down * 220 : Vector3.zero;

            ItemPool.SetActive(false);

            for (int i = 0; i < itemList.Count; ++i)
            {
                if (i < itemsinfo.Count)
                {
                    itemList[i].Visible = false;
                }
            }

            // Keeps the window in place: the start is the index of the entry the top row shows,
            // the last match if ids repeat, or 0 when it is gone.
            if (itemList.Count > 0 && itemList[0].Data != null)
            {
                for (int i = 0; i < itemsinfo.Count; ++i)
                {
                    if (itemsinfo[i].Id == itemList[0].Data.Id)
                    {
                        startIndex = i;
                    }
                }
            }

            // Fills at most 15 rows; existing rows are rebound, and each new row takes the next
            // slot, e.g. after rows at 0, -220 and -440 the next goes to -660.
            for (int i = 0; startIndex < itemsinfo.Count && i < 15; ++i, ++startIndex)
            {
                if (i < itemList.Count)
                {
                    UICtrlItemDataCollection item = itemList[i];
                    item.Data = itemsinfo[startIndex];
                    item.Visible = true;
                }
                else
                {
                    UICtrlItemDataCollection item = new UICtrlItemDataCollection();
                    item = ItemPool.GetItem(startIndex, _cachedView.ItemRoot, pos);
                    pos += Vector3.down * 220;
                    EArticleItem data = itemsinfo[startIndex];
                    item.Data = data;
                    itemList.Add(item);
                }
            }

            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            // Here only the store's DataCollectionMore flag decides whether pulling for more is
            // allowed.
            if (AppManager.Instance.InformationData.DataCollectionMore)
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
            // Requests the next 15 entries; StopGetMoreLoad ends loading and checks again whether
            // more exist.
            AppManager.Instance.InformationData.SendDataCollectionRequest(15, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            // Requests the newest 15 entries; StopLoad only ends the refresh animation.
            AppManager.Instance.InformationData.SendNewDataCollectionRequest(15, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_dataCollectionPanel");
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
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }


        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnRerutnHandler();
            }
        }
        
        public void OnRerutnHandler()
        {
            UICtrlSpecialTopicPanel.Instance.dragEffect = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlDataCollectionPanel>(false);
        }

	}
}
