/*
 * Shows the list of EVItem rows from VData in a pull-to-refresh scroll view. Init reparents the
 * panel, requests the newest list and wires the drag callbacks. Open and both the OnUpdateVList
 * and OnUpdateNewVList messages redraw from whatever VData currently holds. The refresh and
 * get-more requests pass callbacks that only tell the scroll view loading is done; the HasMore
 * state is applied on the next redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;




namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlVIndexPanel : UICtrlViewRelateBase<UIViewVIndexPanel>
    {

        public override void Awake()
        {
            AddListener("OnUpdateVList", OnUpdateVList);
            AddListener("OnUpdateNewVList", OnUpdateNewVList);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _uiTrans.parent = InformationManager.Instance.UITrans;
            _cachedView.uictrl = this;
            // Called before RefreshAction and GetMoreAction are assigned, so the first request
            // goes out during Init with the normal refresh indicator.
            OnRefreshHandler();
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
            OnUpdateVList();
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        private void OnUpdateNewVList()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateVList();
        }
        /// <summary>
        /// Rows are fetched by index, so row i reuses the same pooled item across redraws.
        /// </summary>
        private UIItemPool<UICtrlItemVList> _vItemPool = new UIItemPool<UICtrlItemVList>();
        private void OnUpdateVList()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<EVItem> dataList = AppManager.Instance.VData.GetVItemList();//动态的
           
            int i = 0;
            UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
            // The loop runs to the larger of pool size and list size. With 5 pooled rows and 3
            // items, rows 0–2 get data and rows 3–4 get null, and only the filled rows advance the
            // position.
            for (; i < _vItemPool.Count || i < dataList.Count; i++)
            {
                UICtrlItemVList ict = _vItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                if (i < dataList.Count)
                {
                    ict.Data = dataList[i];
                    pos += UnityEngine.Vector3.down * ict.Height;
                    // The indicator was hidden above and reappears once at least one row is
                    // filled.
                    if (!_cachedView.ScrollView.DragToRefresh.gameObject.activeSelf)
                    {
                        _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
                    }
                }
                else
                {
                    ict.Data = null;
                }
            }

            // Without more pages, dragging for more is disabled and the footer shows its no-more
            // state.
            if (AppManager.Instance.VData.HasMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
            _cachedView.ScrollView.UpdatePosition();
        }

        /// <summary>
        /// 加载更多响应事件
        /// </summary>
        public void OnMoreHandler()
        {
            AppManager.Instance.VData.SendGetMoreVList(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void OnRefreshHandler()
        {
            _cachedView.ScrollView.ResetPosition();
            AppManager.Instance.VData.SendGetNewestVList(StopLoad);
            // Uses the non-drag indicator mode. DragRefresh sends the same request in drag mode,
            // and both end in StopLoad.
            _cachedView.ScrollView.DragToRefresh.NormalRefresh("_v");
        }

        //刷新事件
        #region 
        //下拉刷新响应事件
        public void DragRefresh()
        {
            AppManager.Instance.VData.SendGetNewestVList(StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_v");
        }
        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
        }
        #endregion
        /// <summary>
        /// 返回
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            // After the base back handling, the press goes to ShareManager as a home press, as on
            // the special-topic panel.
            ShareManager.Instance.AndroidHomePress();
        }


    }
}
