/*
 * Controls one bar's home page: a header with the name, image, follow counts and follow buttons,
 * and a scrolling list of that bar's dongtai items read from the BarHome list in BarPostsData.
 * Open, pull-to-refresh and get-more send requests. BarPostsData then broadcasts events that lead
 * here to OnUpdateNewDongtaiList or OnUpdateDongtaiList, which lay out at most ARTICLE_NUM pooled
 * item views downward from pos. While the user scrolls, OnMoveUpdate moves pool items from one end
 * to the other with new data, so a longer list is shown through a fixed set of views. The shared
 * state is pos (the slot below the last laid-out view), the IsInSetUp flag in BarPostsData, and
 * the IsUnDown, upState and downState guards, which stop recycling while a layout or load is
 * pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlBarPostsInfoPanel : UICtrlViewRelateBase<UIViewBarPostsInfoPanel>
    {
        /// <summary>
        /// 头部信息
        /// </summary>
        private BarPostsInfo itemdata;

        /// <summary>
        /// 贴吧id
        /// </summary>
        private int barId;
        /// <summary>
        /// True from a refresh or get-more until the next layout ends; while it is set, downward
        /// recycling is suppressed.
        /// </summary>
        private bool IsUnDown = false;
        /// <summary>
        /// Stops MoveUp and MoveDown from running again while a move is in progress. After the list
        /// end is reached with no more pages, downState stays set until UpdateMoveDown or a MoveUp
        /// clears it.
        /// </summary>
        private bool upState = false;
        private bool downState = false;

        private UIItemPool<UICtrlItemBarDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemBarDongtaiList>();

        public List<BarDongtaiItem> itemlist = new List<BarDongtaiItem>();

        /// <summary>
        /// The local position for the next view placed below the current last one; each placed view
        /// moves it down by that view's height.
        /// </summary>
        private Vector3 pos = Vector3.zero;

        /// <summary>
        /// Listens for the data-layer events: a refreshed list, an appended page, the release of
        /// the down-move guard, follow changes and like changes.
        /// </summary>
        public override void Awake()
        {
            AddListener("OnUpdateBarPostsDongtaiList", OnUpdateDongtaiList);
            AddListener("UpdateBarPostsMoveDown", UpdateMoveDown);
            AddListener("OnUpdateBarPostsNewDongtaiList", OnUpdateNewDongtaiList);
            Messenger<int>.AddListener("OnUpdateBarInfo", OnUpdateAttentionInfo);
            this.AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // Pull-to-refresh calls DragRefresh and drag-to-load-more calls OnMoreHandler.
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
            // Blanks the header so the previous bar's details are not shown while the new bar's
            // page 1 loads.
            _cachedView.barName.text = string.Empty;
            _cachedView.barTopName.text = string.Empty;
            _cachedView.infoLabel.text = string.Empty;
            _cachedView.guanzhu.SetActive(false);
            _cachedView.yiguanzhu.SetActive(false);
            _cachedView.barTexture.mainTexture = null;

            _cachedView.ScrollView.DragToRefresh.transform.gameObject.SetActive(false);

            // The bar to show is taken from the shared manager every time the panel opens.
            barId = UICtrlVelleNoPostBarManager.Instance.BarId;
            OnRefreshHandler();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
          
            // Resets the list to its top state and clears the item data, so the next open lays the
            // list out from the start.
            RefurbishPos();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen)
                return;
            OnMoveUpdate();
        }

        private void OnUpdateNewDongtaiList()
        {

            if (!_isInit)
                return;
            // This runs after a BarHome refresh reply, which is only broadcast when the reply has
            // a header, so BarInfo is set here.
            itemdata = AppManager.Instance.BarPosysData.BarInfo;



            UpdateBarInfo();

            OnUpdateDongtaiList();
        }

        public void UpdateBarInfo()
        {
            _cachedView.barName.text = itemdata.barname;
            _cachedView.barTopName.text = itemdata.barname;
            ResourceManager.Instance.RetrieveUIMaterial(itemdata.image, _cachedView.barTexture);
            _cachedView.infoLabel.text = "关注:" + itemdata.attNum + "   帖子:" + itemdata.totalPosts;
            _cachedView.guanzhu.SetActive(!itemdata.isAttation);
            _cachedView.yiguanzhu.SetActive(itemdata.isAttation);

        }

        private void OnUpdateAttentionInfo(int barid)
        {
            // Returns only when the panel is neither initialised nor open.
            if (!_isInit && !_isOpen)
                return;
            if (itemdata != null && itemdata.barid == barid)
            {
                // Reads the follow flag from the BarPostsData registry, where the reply was
                // applied.
                BarPostsInfo info = AppManager.Instance.BarPosysData.GetOneBarData(barid);
                itemdata.isAttation = info.isAttation;
                UpdateBarInfo();
            }
        }

        /// <summary>
        /// 创建动态
        /// </summary>
        private void OnUpdateDongtaiList()
        {
            if (!_isInit || !_isOpen)
                return;
            
            // Keeps the first view's position so that appending a page redraws the same window
            // where it was.
            if(_dongtaiItemPool.Count>0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            _dongtaiItemPool.SetActive(false);
            _cachedView.ScrollView.DragToRefresh.transform.gameObject.SetActive(false);
            
            // The live cached list; clearing it elsewhere also empties this reference.
            itemlist = AppManager.Instance.BarPosysData.GetBarDongtaiListByType(BarPosts.BarHome);

            // With no data all views stay hidden and the guards are left as they are.
            if (itemlist.Count == 0)
                return;

            int listIndex = 0;
            // Finds which list entry the first view was showing, so the redraw continues from
            // there rather than jumping back to the top.
            if(_dongtaiItemPool.Count>0 && _dongtaiItemPool.GetItem(0).Data!=null)
            {
                foreach (BarDongtaiItem item in itemlist)
                {
                    if(item.id == _dongtaiItemPool.GetItem(0).Data.id)
                    {
                        listIndex = itemlist.IndexOf(item);
                        break;
                    }
                }
            }

            // After a refresh or a reset, the layout starts again from entry 0 at the origin.
            if (AppManager.Instance.BarPosysData.IsInSetUp)
            {
                listIndex = 0;
                pos = Vector3.zero;
            }

            // Fills at most ARTICLE_NUM views starting from listIndex. Existing pool views are
            // reused; further ones are created at pos and added to the pool.
            for (int i = 0; listIndex < itemlist.Count && i < BarPostsData.ARTICLE_NUM; i++, listIndex++)
            {
                if (i < _dongtaiItemPool.Count)
                {
                    UICtrlItemBarDongtaiList item = new UICtrlItemBarDongtaiList();

                    if (AppManager.Instance.BarPosysData.IsInSetUp)
                    {
                        // Here i equals listIndex, because both start at 0 in this case.
                        item = _dongtaiItemPool.GetItem(i);
                        item.IsBarHome = true;
                        item.Data = itemlist[i];
                        item.Index = i;
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * item.Height;
                        
                    }
                    else
                    {
                        item = _dongtaiItemPool.GetItem(i);
                        if (item.Data == null)
                        {
                            item.IsBarHome = true;
                            item.Data = itemlist[listIndex];
                            item.Index = listIndex;
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                           
                        }
                        else
                        {
                            item.Index = listIndex;
                            item.IsBarHome = true;
                            item.Data = itemlist[listIndex];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        item.Visible = true;
                    }
                }
                else
                {
                    UICtrlItemBarDongtaiList item = new UICtrlItemBarDongtaiList();

                    item.Init(_cachedView.ItemRoot, pos);
                    BarDongtaiItem itemInfo = itemlist[listIndex];
                    item.IsBarHome = true;
                    item.Data = itemInfo;
                    pos += Vector3.down * item.Height;
                    _dongtaiItemPool.Add(item);
                }
            }
            // Scrolling is enabled only when the content reaches more than 900 units below the
            // start. Example: with views 300 high, four views leave pos.y at -1200 and enable it;
            // three leave it at -900 and disable it.
            if (pos.y < -900)
            {
                _cachedView.ScrollView.enabled = true;
            }
            else
            {
                _cachedView.ScrollView.enabled = false;
            }
            UpdateHasMore();
            // The layout is done, so both flags are cleared; this again allows downward recycling
            // and upward recycling.
            AppManager.Instance.BarPosysData.IsInSetUp = false;
            IsUnDown = false;

        }

        /// <summary>
        /// With no more pages, drag-to-get-more is turned off and the refresh widget shows its
        /// no-more state.
        /// </summary>
        private void UpdateHasMore()
        {
            if (AppManager.Instance.BarPosysData.GetHasMore(BarPosts.BarHome))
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
        /// 动态拖动更新
        /// </summary>
        public void OnMoveUpdate()
        {
            // With fewer than three views, recycling is skipped.
            if (_dongtaiItemPool.Count < 3)
                return;
            // Adds the scroll view's y to the first view's y. Views sit at negative y, so this
            // grows as the content moves up; above 2000 the first view is recycled to the bottom.
            float offY = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetUnItem(0).UITrans.localPosition.y;

            if (offY > 2000)
            {
                if (IsUnDown)
                {
                    return;
                }
                MoveDown();
            }

            // When the second view's sum drops below 0, a view is recycled back to the top, unless
            // a reset layout is pending.
            offY = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetUnItem(1).UITrans.localPosition.y;

            if (offY < 0)
            {
                if (AppManager.Instance.BarPosysData.IsInSetUp)
                {
                    return;
                }
                MoveUp();
            }
        }

        /// <summary>
        /// 上移一项
        /// </summary>
        private void MoveUp()
        {
            if (upState || itemlist.Count == 0 || _dongtaiItemPool.GetUnItem(0).Data == null)
                return;
            upState = true;
            UICtrlItemBarDongtaiList lastitem = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            UICtrlItemBarDongtaiList firstitem = _dongtaiItemPool.GetUnItem(0);
            // The first view already shows the first entry, or its entry is not in the list, so
            // there is nothing above it.
            if (itemlist.IndexOf(firstitem.Data) <= 0)
            {
                upState = false;
                return;
            }
            // The bottom view becomes the top view with the previous entry, placed one of its
            // heights above the old first view. pos moves up by the same amount because the bottom
            // slot is now free.
            _dongtaiItemPool.Remove(lastitem);
            _dongtaiItemPool.Insert(0, lastitem);
            pos += Vector3.up * lastitem.Height;

            try
            {
                lastitem.Data = itemlist[itemlist.IndexOf(firstitem.Data) - 1];
            }
            catch
            {
                return;
            }

            lastitem.UITrans.localPosition = new Vector3(0, firstitem.UITrans.localPosition.y + lastitem.Height);
            upState = false;
            downState = false;

        }

        /// <summary>
        /// 下移一项
        /// </summary>
        private void MoveDown()
        {
            if (downState || itemlist.Count == 0)
                return;
            downState = true;
            UICtrlItemBarDongtaiList firstitem = _dongtaiItemPool.GetUnItem(0);
            UICtrlItemBarDongtaiList lastitem = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            // The last view already shows the final entry. If the server has more, the guard is
            // released and loading is left to get-more; otherwise downState stays set, and further
            // attempts stop until UpdateMoveDown.
            if (lastitem.Data == null || itemlist.IndexOf(lastitem.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.BarPosysData.GetHasMore(BarPosts.BarHome))
                {
                    downState = false;
                    return;
                }
                else
                {
                    return;
                }
            }
            // The top view moves to the end of the pool, takes the next entry and is placed at
            // pos.
            _dongtaiItemPool.Remove(firstitem);
            _dongtaiItemPool.Add(firstitem);

            try
            {
                firstitem.Data = itemlist[itemlist.IndexOf(lastitem.Data) + 1];
            }
            catch
            {
                return;
            }

            firstitem.UITrans.localPosition = pos;
            pos += Vector3.down * firstitem.Height;
            downState = false;

        }

        /// <summary>
        /// Runs after a get-more page has been appended, so downward recycling can resume into the
        /// new entries.
        /// </summary>
        public void UpdateMoveDown()
        {
            if (!_isInit || !_isOpen)
                return;

            downState = false;
        }

        /// <summary>
        /// Returns the list to its top state. IsInSetUp makes the next layout start at entry 0, and
        /// nulling each view's data means no stale entry is matched when the index is searched.
        /// </summary>
        public void RefurbishPos()
        {
            AppManager.Instance.BarPosysData.IsInSetUp = true;
            IsUnDown = true;
            pos = Vector3.zero;
            if (_dongtaiItemPool.Count > 0)
            {
                _dongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();

            for (int i = 0; i < _dongtaiItemPool.Count; i++)
            {
                UICtrlItemBarDongtaiList item = _dongtaiItemPool.GetItem(i);
                item.Data = null;
            }

        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void OnRefreshHandler()
        {
            if (_isInit && _cachedView != null)
            {
                RefurbishPos();
                // Shows the loading tip; StopLoad closes it when the page 1 request completes.
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>(null, false);
                AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.BarHome, 1, barId, StopLoad);
                _cachedView.ScrollView.DragToRefresh.NormalRefresh("_BarHome");
            }
        }

        public void OnMoreHandler()
        {
            // Recycling stays suppressed until the page arrives. IsInSetUp is cleared so the
            // append keeps the current window instead of resetting to the top.
            IsUnDown = true;
            AppManager.Instance.BarPosysData.IsInSetUp = false;
            if(_dongtaiItemPool.Count>0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            // Asks for the page number stored in BarPostsData: 2 after a refresh, and higher after
            // each get-more.
            AppManager.Instance.BarPosysData.SendGetMoreBarDongtaiList(BarPosts.BarHome, AppManager.Instance.BarPosysData.Page, barId,StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.BarHome, 1, barId, StopLoad);
            // A pull-to-refresh also asks for the small ad info for the Dongtai type.
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_HotPosts");
        }

        public void StopLoad()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // The has-more flag for BarHome may have changed with the page just received.
            UpdateHasMore();
        }

        public void OnClickReturnHandler()
        {
            // Empties the cached BarHome list before closing, so the next bar opened does not
            // start with this bar's items.
            AppManager.Instance.BarPosysData.GetBarDongtaiListByType(BarPosts.BarHome).Clear();
            GUIFrontUIManager.Instance.CloseUI<UICtrlBarPostsInfoPanel>(false);
        }

        public void OnClickPublish()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                // Opens the publish page in the web view, with this bar's id as the dzpid query
                // value.
                UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/mobile/publish_dynamic.jsp?dzpid=" + barId);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }

        }

        public void OnClickGuanzhu()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                // The request is sent only once a header has loaded; the buttons change when
                // OnUpdateBarInfo is broadcast for this bar.
                if (itemdata != null)
                {
                    AppManager.Instance.BarPosysData.SendBarAttentionRequest(AppManager.Instance.UserData.UserId, barId, true);
                }
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }

        }
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // The like data was already updated in BarPostsData, so only the views showing that
            // content are redrawn.
            foreach (UICtrlItemBarDongtaiList item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.contentType == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }

        public void OnClickYiGuanzhu()
        {
            // Sends an unfollow request (false) for the current bar, but only once a header has
            // loaded.
            if (itemdata != null)
            {
                AppManager.Instance.BarPosysData.SendBarAttentionRequest(AppManager.Instance.UserData.UserId, barId, false);
            }
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnClickReturnHandler();
            }
        }

        /// <summary>
        /// The Android back button acts like a left swipe: it returns when the panel is open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
    }
}
