/*
 * Shows a scrolling feed of entries of one type (_curDtType, V by default) and reuses a small set
 * of item controls while the user scrolls. Open, Init and the pull gestures ask DongtaiData for
 * entries. The events registered in Awake then rebuild the controls from GetDongtaiListByType.
 * Each frame, Update runs OnMoveUpdate, which compares the scroll offset with the first two
 * controls and moves a control from one end of itemList to the other, giving it the neighbouring
 * entry. itemlist holds the data entries, and itemList holds the controls in on-screen order;
 * recycling depends on their entries staying in step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMarketAnalysisPanel : UICtrlViewRelateBase<UIViewMarketAnalysisPanel>
    {
        //ui全局静态调用
        private static UICtrlMarketAnalysisPanel _instance;
        /// <summary>
        /// Looks the panel up through GUIManager on first access and caches it; later calls return
        /// the cached panel.
        /// </summary>
        public static UICtrlMarketAnalysisPanel Instance
        {
            get
            {
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlMarketAnalysisPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        private List<EDongtaiItem> itemlist;
        private float beginPos;

        //当前加载的动态类型
        private EDongtaiType _curDtType = EDongtaiType.V;

        /// <summary>
        /// Registers for list and like events; only the list handlers check _isInit before acting.
        /// </summary>
        public override void Awake()
        {
            AddListener("OnUpdateDongtaiList", OnUpdateDongtaiList);
            AddListener("OnUpdateNewDongtaiList", OnUpdateNewDongtaiList);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Baseline subtracted from the scroll view's y in OnMoveUpdate.
            beginPos = -200;
            _cachedView.uictrl = this;
            // Hooks the scroll view's pull-to-refresh and pull-to-load-more gestures to this
            // controller before the first request.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            // Requests the newest entries at init; its completion callback StopLoad ends the
            // scroll view's refresh state.
            OnRefreshHandler();
            return true;
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Puts the item root and its clip offset back to fixed start values on every open,
            // before the new request and position reset.
            _cachedView.ItemRoot.localPosition = new Vector3(0, -127, 0);
            _cachedView.ItemRoot.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
            // Unlike OnRefreshHandler, this request passes no completion callback.
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_curDtType, 0);
            _cachedView.ScrollView.ResetPosition();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            return base.Close(ignoreAnim);
        }
        #region 数据更新事件响应

        /// <summary>
        /// Newest-list updates go through the same rebuild as ordinary list updates.
        /// </summary>
        private void OnUpdateNewDongtaiList()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateDongtaiList();
        }
        private UIItemPool<UICtrlItemVDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemVDongtaiList>();
        private  List<UICtrlItemVDongtaiList> itemList = new List<UICtrlItemVDongtaiList>();
        public override void Update()
        {
            base.Update();
            // Recycling only runs while the panel is both initialised and open.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            OnMoveUpdate();
        }

        /// <summary>
        /// 实现循环表功能
        /// </summary>
        public void OnMoveUpdate()
        {
            // At least two controls are needed because both the first and the second are tested.
            if (itemList.Count < 2)
            {
                return;
            }
            if (itemList[0].UITrans == null)
            {
                return;
            }
            // Example: scroll y 300, beginPos -200, first control y -50 gives 300 + 200 - 50 - 400
            // = 50, which is above 0, so the top control moves to the bottom.
            float posY = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[0].UITrans.localPosition.y-400;
            if (posY > 0)
            {
                MoveDown();
            }
            if (itemList[1].UITrans == null)
            {
                return;
            }
            // Example: scroll y 100 with the second control at y 0 gives 100 + 200 + 0 = 300,
            // which is below 400, so the bottom control moves to the top; both checks can run in
            // one frame.
            posY = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
            if (posY < 400)
            {
                MoveUp();
            }

        }
        /// <summary>
        /// Moves the bottom control to one item height above the top control, puts it first in
        /// itemList and gives it the entry just before the top control's entry.
        /// </summary>
        private void MoveUp()
        {
            if (itemlist.Count == 0)
            {
                return;
            }
            UICtrlItemVDongtaiList itemVDongtai = itemList[itemList.Count - 1];//底部的item
            UICtrlItemVDongtaiList itemU = itemList[0];//顶部的item;
            // Index 0 means the top control already shows the first entry, so nothing earlier
            // exists.
            if (itemlist.IndexOf(itemU.Data) == 0)
            {
                return;
            }
            itemVDongtai.UITrans.localPosition = new Vector3(0, itemU.UITrans.localPosition.y + itemVDongtai.Height);
            itemList.Remove(itemVDongtai);
            itemList.Insert(0, itemVDongtai);
            itemVDongtai.Data = itemlist[itemlist.IndexOf(itemU.Data) - 1];

            // Clearing mCalculatedBounds makes the scroll view recompute its bounds after a
            // control moved.
            _cachedView.ScrollView.mCalculatedBounds = false;
        }
        /// <summary>
        /// Mirrors MoveUp: the top control goes one height below the bottom control and gets the
        /// next entry, unless the bottom already shows the last entry.
        /// </summary>
        private void MoveDown()
        {
            if (itemlist.Count == 0)
            {
                return;
            }
            UICtrlItemVDongtaiList itemVDongtai = itemList[0];//顶部的item
            UICtrlItemVDongtaiList itemU = itemList[itemList.Count-1];//底部
            if (itemlist.IndexOf(itemU.Data) == itemlist.Count - 1)
            {
                return;
            }

            itemVDongtai.UITrans.localPosition = new Vector3(0, itemU.UITrans.localPosition.y - itemVDongtai.Height);
            itemList.Remove(itemVDongtai);
            itemList.Add(itemVDongtai);
            itemVDongtai.Data = itemlist[itemlist.IndexOf(itemU.Data) + 1];
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        /// <summary>
        /// Rebuilds the controls after a data change. The entry at the top stays in place, up to 20
        /// entries are filled from there, and new pooled controls are created below the last one
        /// when the existing ones run out.
        /// </summary>
        private void OnUpdateDongtaiList()
        {
            if (!_isInit)
            {
                return;
            }
            if (_curDtType == EDongtaiType.None)
            {
                return;
            }
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);//刷新提示

            itemlist = AppManager.Instance.DongtaiData.GetDongtaiListByType(_curDtType);
            int startIndex = 0;
            UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
            // New controls start one item height below the current last control, or at the origin
            // when no control exists yet.
            if (itemList.Count > 0 && itemList[itemList.Count - 1].UITrans != null)
            {
                UICtrlItemVDongtaiList lastItem = itemList[itemList.Count - 1];
                pos = lastItem.UITrans.localPosition + UnityEngine.Vector3.down * lastItem.Height;
            }
            _dongtaiItemPool.SetActive(false);
            // Controls are hidden first; the fill loop below shows again only the ones it reuses.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < itemlist.Count)
                {
                    itemList[i].Visible = false;
                }
            }
            // Finds the entry whose id matches the top control's data so an update does not jump
            // back to the start. With no match, startIndex stays 0; with duplicate ids, the last
            // match wins because the loop does not break.
            if (itemList.Count > 0)
            {
                if (itemList[0].Data != null)
                {
                    foreach (var i in itemlist)
                    {
                        if (i.id == itemList[0].Data.id)
                        {
                            startIndex = itemlist.IndexOf(i);
                        }
                    }
                }

            }
            // Example: 30 entries, top showing index 12, and 8 controls. The loop runs 18 times
            // for indexes 12 to 29: 8 controls are reused and 10 are taken from the pool.
            for (int i = 0; startIndex < itemlist.Count && i < 20; i++, startIndex++)
            {
                if (i < itemList.Count)
                {
                    UICtrlItemVDongtaiList ict = itemList[i];
                    ict.Data = itemlist[startIndex];
                    ict.Visible = true;
                    ict.Index = startIndex;
                    // Turns the refresh indicator, hidden above, back on once any entry is filled.
                    if (!_cachedView.ScrollView.DragToRefresh.gameObject.activeSelf)
                    {
                        _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
                    }
                }
                else
                {
                    UICtrlItemVDongtaiList ict = new UICtrlItemVDongtaiList();
                    // The pool supplies the control, placed at pos; pos then moves down by that
                    // control's height.
                    ict = _dongtaiItemPool.GetItem(startIndex, _cachedView.ItemRoot, pos);
                    pos += UnityEngine.Vector3.down * ict.Height;
                    EDongtaiItem dItem = itemlist[startIndex];
                    ict.Data = dItem;
                    ict.Index = startIndex;

                    itemList.Add(ict);

                    if (!_cachedView.ScrollView.DragToRefresh.gameObject.activeSelf)
                    {
                        _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
                    }
                }
            }

            UpdateHasMore();
            _cachedView.ScrollView.UpdatePosition();
        }

        /// <summary>
        /// Allows pull-to-load-more only while DongtaiData reports more entries for the current
        /// type; otherwise the indicator shows its no-more state.
        /// </summary>
        private void UpdateHasMore()
        {
            bool hasMore = AppManager.Instance.DongtaiData.GetHasMore(_curDtType);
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
        /// 响应动态的点赞事件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            // Refreshes every pooled control whose entry matches both content type and id,
            // skipping null controls and those without data.
            foreach (var item in _dongtaiItemPool.ItemList)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.Data == null)
                {
                    continue;
                }
                if (item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }
        #endregion

        #region ui事件响应

        /// <summary>
        /// 刷新按钮响应事件
        /// </summary>
        public void OnRefreshHandler()
        {
            if (!_isInit||_cachedView== null)
            {
                return;
            }
            _cachedView.ScrollView.ResetPosition();
            // StopLoad runs when the request completes and ends the scroll view's refresh state.
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_curDtType,0,StopLoad);
            _cachedView.ScrollView.DragToRefresh.NormalRefresh("_marketanalysis");
        }

        //刷新事件
        #region 
        //下拉刷新响应事件
        /// <summary>
        /// 加载更多响应事件
        /// </summary>
        public void OnMoreHandler()
        {
            // On completion, StopGetMoreLoad ends the load-more state and checks again whether
            // more can be loaded.
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(_curDtType,0,StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void DragRefresh()
        {
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_curDtType,0,StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_marketanalysis");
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
        #endregion
        /// <summary>
        /// 返回
        /// </summary>
        public override void AndroidReturnEvent()
        {
            // The Android back key takes the same path as a swipe, so it only closes while open.
            SwipeLeftEvent();
        }
        /// <summary>
        /// 滑动返回
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnRerutnHandler();
            }
            
        }
        #endregion

        /// <summary>
        /// 返回按钮响应
        /// </summary>
        #region ui事件响应

        public void OnRerutnHandler()
        {
            // Sets dragEffect on the special-topic panel, then closes this panel through
            // GUIFrontUIManager.
            UICtrlSpecialTopicPanel.Instance.dragEffect = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlMarketAnalysisPanel>(false);
        }

        #endregion
    }




}
