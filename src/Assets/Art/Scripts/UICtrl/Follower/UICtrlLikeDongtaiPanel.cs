/*
 * Drives a two-tab scrolling feed whose tab is chosen by _Bntype (GuanZhu or SelfGoodComm),
 * showing at most 20 pooled item controls for a longer list held by DongtaiData. Tab clicks,
 * pull-to-refresh and load-more send requests to DongtaiData; the "OnUpdateGuanZhuDongtaiList"
 * event then rebinds the pool to the current list, starting either at index 0 or at whatever the
 * top item showed. While open, Update recycles items between the top and bottom of the pool as the
 * scroll view moves, with pos as the slot for the next appended item. The IsUnUp and IsUnDown
 * flags and the upState and downState guards decide when a rebuild restarts at the top and when
 * recycling is suspended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlLikeDongtaiPanel : UICtrlViewRelateBase<UIViewLikeDongtaiPanel>
    {
        private UIItemPool<UICtrlItemDongtaiList> _guanZhuDongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();

        /// <summary>
        /// Per-tab timestamps; GetLastRefreshTime stores and returns -1000 the first time a tab is
        /// asked for.
        /// </summary>
        private Dictionary<EDongtaiType, long> _lastRefreshTime = new Dictionary<EDongtaiType, long>();
        private long GetLastRefreshTime(EDongtaiType type)
        {
            if (!_lastRefreshTime.ContainsKey(type))
            {
                _lastRefreshTime.Add(type, -1000);
            }
            return _lastRefreshTime[type];
        }
        private EActivity _activity;
        public List<EDongtaiItem> itemlist = new List<EDongtaiItem>();

        /// <summary>
        /// Local position where the next item is appended below the pool; it moves down by each
        /// placed item's Height.
        /// </summary>
        private Vector3 pos = new Vector3();

        /// <summary>
        /// Enables per-frame recycling in Update; tab switches turn it off until a rebuild finds an
        /// already bound top item.
        /// </summary>
        private bool updateswitch = true;

        /// <summary>
        /// While set, Update skips MoveDown; set during load-more and reset, cleared after the next
        /// list rebuild.
        /// </summary>
        private bool IsUnDown = false;
        /// <summary>
        /// Marks a pending full refresh: the next rebuild restarts at list index 0 and position
        /// zero, and the empty-list placeholder is only evaluated while it is set.
        /// </summary>
        private bool IsUnUp = false;

        public override void Awake()
        {
            // Data and like-state events from elsewhere reach this panel only through these
            // listeners.
            AddListener("OnUpdateGuanZhuDongtaiList", OnUpdateGuanZhuDongtaiList);
            AddListener("UpdateGuangzhuMoveDown", UpdateGuangzhuMoveDown);

            AddListener<EContentType,int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
        }

        public override bool Init()
        {
            if (!base.Init()) return false;

            // Reparents the panel under the feed manager's transform before the scroll view hooks
            // are wired.
            _uiTrans.parent = DongtaiManager.Instance.UITrans;

            _cachedView.uictrl = this;

            // Pull-down calls DragRefresh and pull-up calls OnMoreHandler.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;

            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;

            // Each open selects the follow tab, which resets the pool and requests the newest
            // list.
            OnClickAttention();

            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;
            // Unbinds and hides all items so a later open starts from an empty pool at the top.
            RefurbishPos();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen)
                return;

            if (updateswitch)
            {
                OnMoveUpdate();
            }
        }

        /// <summary>
        /// Selects the GuanZhu tab, recolors both tab buttons, slides the underline to the left
        /// slot and starts a full refresh.
        /// </summary>
        public void OnClickAttention()
        {
            _cachedView.UnGuanzhuTrans.gameObject.SetActive(false);
            updateswitch = false;
            _guanZhuDongtaiItemPool.SetActive(false);
            _Bntype = EDongtaiType.GuanZhu;
            _cachedView.attbn.defaultColor = new Color(224/255f, 62/255f, 63/255f);
            _cachedView.selfbn.defaultColor = new Color(79 / 255f, 79 / 255f, 79 / 255f);

            iTween.moveTo(_cachedView.line.gameObject, 0.2f, 0f, new Vector3(-178, -196, 0));

            OnRefreshHandler();
        }

        /// <summary>
        /// Same as OnClickAttention but for the SelfGoodComm tab, with swapped colors and the
        /// underline at the right slot.
        /// </summary>
        public void OnClickSelfButton()
        {
            _cachedView.UnGuanzhuTrans.gameObject.SetActive(false);
            updateswitch = false;
            _guanZhuDongtaiItemPool.SetActive(false);
            _Bntype = EDongtaiType.SelfGoodComm;
            _cachedView.selfbn.defaultColor = new Color(224 / 255f, 62 / 255f, 63 / 255f);
            _cachedView.attbn.defaultColor = new Color(79 / 255f, 79 / 255f, 79 / 255f);

            iTween.moveTo(_cachedView.line.gameObject, 0.2f, 0f, new Vector3(170, -196, 0));

            OnRefreshHandler();
        }

        /// <summary>
        /// Selected tab; it picks the list, the has-more flag and the requests for every data call
        /// here.
        /// </summary>
        private EDongtaiType _Bntype = EDongtaiType.GuanZhu;

        //-----未关注任何人显示
        private void UnGuanzhu(int num)
        {
            // Only runs during a pending full refresh; once a rebuild has cleared IsUnUp, a later
            // StopLoad call leaves the placeholder as it is.
            if (!IsUnUp)
            {
                return;
            }
            if (AppManager.Instance.UserData.IsLogin)
            {
                // A logged-out user never sees the placeholder change; a logged-in user sees it
                // only for an empty list, with text chosen by tab.
                if (num > 0)
                {
                    _cachedView.UnGuanzhuTrans.gameObject.SetActive(false);
                }
                else
                {
                    _cachedView.UnGuanzhuTrans.gameObject.SetActive(true);
                    if (_Bntype == EDongtaiType.GuanZhu)
                    {
                        _cachedView.UnGuanzhuLabel.text = "您还没有关注的人\n赶紧去关注吧";
                    }
                    else if (_Bntype == EDongtaiType.SelfGoodComm)
                    {
                        _cachedView.UnGuanzhuLabel.text = "您还没有添加自选\n赶紧去添加吧";
                    }
                }
            }
        }

        private void OnUpdateGuanZhuDongtaiList()
        {
            if (!_isInit || !_isOpen)
                return;
            // Keeps the top item's position so a non-refresh rebuild lays items out from where the
            // list already sits.
            if (_guanZhuDongtaiItemPool.Count > 0)
            {
                pos = _guanZhuDongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            itemlist = AppManager.Instance.DongtaiData.GetDongtaiListByType(_Bntype);

            UnGuanzhu(itemlist.Count);
            int x = 0;
            _guanZhuDongtaiItemPool.SetActive(false);
            // When the top item is bound, the rebuild resumes at that item's index in the new
            // list; for example, if it shows the same id as itemlist[5], items 5 to 24 are bound.
            // If the id is missing, x stays 0.
            if (_guanZhuDongtaiItemPool.Count > 0 && _guanZhuDongtaiItemPool.GetItem(0).Data!= null)
            {
                updateswitch = true;
                foreach (EDongtaiItem item in itemlist)
                {
                    if (item.id == _guanZhuDongtaiItemPool.GetItem(0).Data.id)
                    {
                        x = itemlist.IndexOf(item);
                        break;
                    }
                }
            }
            // A full refresh overrides the resume point and starts at the first entry at the
            // origin.
            if (IsUnUp)
            {
                x = 0;
                pos = Vector3.zero;
            }

            // i walks pool slots and x walks list entries, so at most 20 items are bound and fewer
            // if the list ends first.
            for (int i = 0; x < itemlist.Count && i < 20; i++, x++)
            {
                // Existing slots are rebound in place; slots past the pool's size get a new
                // control created at pos and added to the pool.
                if (i < _guanZhuDongtaiItemPool.Count)
                {
                    var ctrltItem = new UICtrlItemDongtaiList();
                    if (IsUnUp)
                    {

                        ctrltItem = _guanZhuDongtaiItemPool.GetItem(i);
                        ctrltItem.Data = itemlist[i];
                        ctrltItem.Index = i;

                        ctrltItem.UITrans.localPosition = pos;
                        pos += Vector3.down * ctrltItem.Height;
                    }
                    else
                    {
                        ctrltItem = _guanZhuDongtaiItemPool.GetItem(i);
                        if (ctrltItem.Data == null)
                        {
                            ctrltItem.Data = itemlist[x];
                            ctrltItem.Index = x;
                            ctrltItem.UITrans.localPosition = pos;
                            pos += Vector3.down * ctrltItem.Height;
                        }
                        else
                        {
                            ctrltItem.Index = x;
                            ctrltItem.Data = itemlist[x];
                            ctrltItem.UITrans.localPosition = pos;
                            pos += Vector3.down * ctrltItem.Height;
                        }
                        ctrltItem.Visible = true;
                    }
                }
                else
                {
                    var ctrltItem = new UICtrlItemDongtaiList();
                    ctrltItem.Init(_cachedView.ItemRoot, pos);
                    var item = itemlist[x];
                    ctrltItem.Data = item;
                    pos += Vector3.down * ctrltItem.Height;
                    _guanZhuDongtaiItemPool.Add(ctrltItem);
                }
            }
            // Cleared after every rebuild, so load-more and full refresh only affect the one
            // rebuild that follows them.
            UpdateHasMore();
            IsUnUp = false;
            IsUnDown = false;
        }

        public void OnMoveUpdate()
        {
            // Recycling needs at least three items so that items 0 and 1 can be read as the top
            // edge.
            if (_guanZhuDongtaiItemPool.Count < 3)
            {
                return;
            }
            // The top item's height above the view is the scroll offset plus its local y; for
            // example, an offset of 2100 with the top item at 0 gives 2100, which exceeds 2000, so
            // it is moved to the bottom.
            float y = _cachedView.ScrollView.transform.localPosition.y + _guanZhuDongtaiItemPool.GetItem(0).UITrans.localPosition.y;
            if (y > 2000)
            {
                if (IsUnDown)
                {
                    return;
                }
                MoveDown();

            }
            // If item 1 sits more than 300 below the view top, the bottom item is moved above; for
            // example, an offset of 50 with item 1 at -400 gives -50.
            y = _cachedView.ScrollView.transform.localPosition.y + _guanZhuDongtaiItemPool.GetItem(1).UITrans.localPosition.y + 300;
            if (y < 0)
            {
                if (IsUnUp)
                {
                    return;
                }
                MoveUp();
            }
        }

        private bool upState = false;
        private void MoveUp()
        {
            // The top item must be bound and not already show the list's first entry, or nothing
            // is moved.
            if (upState
                || itemlist.Count == 0
                || _guanZhuDongtaiItemPool.GetItem(0).Data == null)
            {
                return;
            }
            upState = true;
            var act = _guanZhuDongtaiItemPool.GetUnItem(_guanZhuDongtaiItemPool.Count - 1) as UICtrlItemDongtaiList;
            var item = _guanZhuDongtaiItemPool.GetItem(0) as UICtrlItemDongtaiList;
            if (itemlist.IndexOf(item.Data) <= 0)
            {
                upState = false;
                return;
            }
            _guanZhuDongtaiItemPool.Remove(act);
            _guanZhuDongtaiItemPool.Insert(0, act);

            // Pulls the append slot up by one item because the bottom item now sits above the
            // pool.
            pos += Vector3.up * act.Height;
            try
            {
                act.Data = itemlist[itemlist.IndexOf(item.Data) - 1];
            }
            catch { return; }
            // Stacks the recycled item one item height above the former top item.
            act.UITrans.localPosition = new Vector3(0, item.UITrans.localPosition.y + act.Height);

            // Clearing this flag makes the scroll view recompute its bounds after items move.
            _cachedView.ScrollView.mCalculatedBounds = false;

            upState = false;
            downState = false;
        }

        private bool downState = false;

        /// <summary>
        /// Takes the top item, binds it to the entry after the bottom item and places it at pos.
        /// </summary>
        private void MoveDown()
        {
            if (downState || itemlist.Count == 0)
            {
                return;
            }
            downState = true;
            var act = _guanZhuDongtaiItemPool.GetUnItem(0) as UICtrlItemDongtaiList;
            var item = _guanZhuDongtaiItemPool.GetItem(_guanZhuDongtaiItemPool.Count - 1) as UICtrlItemDongtaiList;
            // At the end of the loaded list, downState is cleared only when the server reports
            // more data; otherwise it stays set and blocks MoveDown until MoveUp or
            // UpdateGuangzhuMoveDown clears it.
            if (item.Data == null || itemlist.IndexOf(item.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.DongtaiData.GetHasMore(_Bntype))
                {
                    downState = false;
                    return;
                }
                else
                {
                    return;
                }
            }
            _guanZhuDongtaiItemPool.Remove(act);
            _guanZhuDongtaiItemPool.Add(act);
            try
            {
                act.Data = itemlist[itemlist.IndexOf(item.Data) + 1];
            }
            catch { return; }
            act.UITrans.localPosition = pos;
            pos += Vector3.down * act.Height;
            _cachedView.ScrollView.mCalculatedBounds = false;

            downState = false;
        }

        /// <summary>
        /// Clears the MoveDown guard so the bottom can be extended again after new data arrives.
        /// </summary>
        public void UpdateGuangzhuMoveDown()
        {
            if (!_isInit || !_isOpen)
                return;
            downState = false;
        }

        /// <summary>
        /// Resets the view to the top and unbinds every item, so the next rebuild finds no bound
        /// top item and starts a full layout at zero.
        /// </summary>
        public void RefurbishPos()
        {
            IsUnUp = true;
            IsUnDown = true;
            pos = Vector3.zero;
            if (_guanZhuDongtaiItemPool.Count > 0)
            {
                _guanZhuDongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _guanZhuDongtaiItemPool.Count; i++)
            {
                var ctrlitem = _guanZhuDongtaiItemPool.GetItem(i);
                ctrlitem.Data = null;
            }
            _guanZhuDongtaiItemPool.SetActive(false);
        }

        /// <summary>
        /// Shows the loading tip, resets the pool and requests the newest list; StopLoad closes the
        /// tip when the request finishes.
        /// </summary>
        public void OnRefreshHandler()
        {
            if (_isInit && _cachedView != null)
            {
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
                RefurbishPos();
                AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_Bntype, 0, StopLoad);
                _cachedView.ScrollView.DragToRefresh.NormalRefresh("_dongtai");
            }
        }

        /// <summary>
        /// Load-more dragging follows the tab's has-more flag; when there is no more data, the
        /// footer shows the no-more state.
        /// </summary>
        private void UpdateHasMore()
        {
            if (AppManager.Instance.DongtaiData.GetHasMore(_Bntype))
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
        /// Redraws only pooled items bound to the content with this type and id.
        /// </summary>
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            if (!_isInit || !_isOpen) return;

            foreach (var item in _guanZhuDongtaiItemPool.ItemList)
            {
                if(item != null && item.Data!=null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }

        public void OnMoreHandler()
        {
            // Blocks MoveDown while the next page loads and makes the rebuild keep the current top
            // item, laid out from its position.
            IsUnDown = true;
            IsUnUp = false;
            if (_guanZhuDongtaiItemPool.Count > 0)
            {
                pos = _guanZhuDongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            AppManager.Instance.DongtaiData.SendGetMoreDongtaiList(_Bntype, 0, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }


        public void DragRefresh()
        {
            // Marks a full refresh without RefurbishPos, so items stay bound and visible until the
            // new list arrives; it also requests the feed's small ad info.
            IsUnUp = true;
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(_Bntype, 0, StopLoad);
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_dongtai");
        }

        /// <summary>
        /// Completion callback for both newest-list requests.
        /// </summary>
        public void StopLoad()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            UnGuanzhu(itemlist.Count);
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        /// <summary>
        /// Completion callback for load-more; it refreshes the load-more state after the scroll
        /// view is told that data arrived.
        /// </summary>
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #region IControl Members

        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }

        public override void SwipeLeftEvent()
        {
        }

        public override void SwipeRightEvent()
        {
        }
        #endregion
    }
}
