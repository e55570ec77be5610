/*
 * Shows the hot bar-posts feed as a recycled scrolling list, with one small ad texture placed
 * before the sixth post. Opening calls RefurbishPos and then requests the newest page and the ad
 * info. The list and ad events then run OnUpdateDongtaiList, which lays out up to 20 pooled rows
 * downward from the running position pos. Each frame OnMoveUpdate recycles rows: MoveDown moves
 * the top row to the bottom to show the next post, and MoveUp moves the bottom row to the top to
 * show the previous one. The IsInSetUp flag in BarPosysData, together with isUnDown, upState and
 * downState, decides when layout restarts from the top and when recycling is held back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlHotBarPostsPanel : UICtrlViewRelateBase<UIViewHotBarPostsPanel>
    {
        /// <summary>
        /// Holds the single ad item; every call here asks for slot 0.
        /// </summary>
        private UIItemPool<UICtrlItemSmallAdvTexture> _GGitemPool = new UIItemPool<UICtrlItemSmallAdvTexture>();
        private UIItemPool<UICtrlItemBarDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemBarDongtaiList>();
        public List<BarDongtaiItem> itemlist = new List<BarDongtaiItem>();
        /// <summary>
        /// Local position of the next row below the last one placed. Each placement moves it down
        /// by that row's height, and the ad moves it down by the ad's height.
        /// </summary>
        private Vector3 pos = new Vector3();
        /// <summary>
        /// When true, the next layout may place the ad at the sixth post; the layout clears it on
        /// reaching that slot.
        /// </summary>
        public bool IsCreateGG = false;
        private EActivity _activity = null;

        /// <summary>
        /// Outside events drive this panel: list data arriving, a new list, a like change, new ad
        /// info, and a signal that clears the MoveDown block.
        /// </summary>
        public override void Awake()
        {
            AddListener("OnUpdateBarPostsDongtaiList", OnUpdateDongtaiList);
            AddListener("UpdateBarPostsMoveDown",UpdateMoveDown);
            AddListener("OnUpdateBarPostsNewDongtaiList", OnUpdateNewDongtaiList);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
            AddListener<EActivity>("OnUpdateDongtaiGG", UpdateActivity);
        }

        public override bool Init()
        {
            if (!base.Init()) return false;
            _cachedView.uictrl = this;

            // Pull-down refresh and pull-up load-more on the scroll view come back here through
            // DragRefresh and OnMoreHandler.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;

            // StopLoad closes this loading tip once the newest-list request answers.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            IsCreateGG = true;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            OnRefreshHandler();

            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;
            // Clears row data and positions, so the next open lays out from the first post.
            RefurbishPos();

            return true;
        }

        public override void Update()
        {
            base.Update();

            if (_uiPanel == null || !_isOpen) return;

            OnMoveUpdate();
        }

        private void OnUpdateNewDongtaiList()
        {
            if (!_isInit) return;
            // A new list re-arms the ad, then lays out like a plain update, which also needs the
            // panel open.
            IsCreateGG = true;
            OnUpdateDongtaiList();
        }

        private void OnUpdateDongtaiList()
        {
            if (!_isInit || !_isOpen) return;

            // Layout restarts from where the current top pooled row sits, so rows already on
            // screen keep their place.
            if (_dongtaiItemPool.Count > 0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }

            // Everything is hidden first and rows reused below are shown again, so an empty list
            // leaves the panel blank.
            _dongtaiItemPool.SetActive(false);
            _GGitemPool.SetActive(false);
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);

            itemlist = AppManager.Instance.BarPosysData.GetBarDongtaiListByType(BarPosts.BarHot);

            if (itemlist.Count == 0)
            {
                return;
            }
            int index = 0;

            // Finds the top row's post in the fresh list by id so layout resumes from it; if that
            // post is gone, index stays 0.
            if (_dongtaiItemPool.Count > 0 && _dongtaiItemPool.GetItem(0).Data != null)
                foreach (BarDongtaiItem item in itemlist)
                {
                    if (item.id == _dongtaiItemPool.GetItem(0).Data.id)
                    {
                        index = itemlist.IndexOf(item);
                        break;
                    }
                }
            // After RefurbishPos, the list is rebuilt from its first post at the origin.
            if (AppManager.Instance.BarPosysData.IsInSetUp)
            {
                index = 0;
                pos = Vector3.zero;
            }
            // Places at most 20 rows, and fewer when the list ends first: a top row on post 12 of
            // 15 gives 3 rows.
            for (int i = 0; index < itemlist.Count && i < 20; i++, index++ )
            {
                // The ad goes between posts 4 and 5, only on the first pass through index 5 after
                // IsCreateGG is set. The flag is cleared even when the activity is not a feed ad.
                if (index == 5 && _activity != null && _activity.smallType == ESmallAdvType.Dongtai && IsCreateGG)
                {
                    IsCreateGG = false;
                    if (_activity.IsDongtai)
                    {
                        int height;
                        // Ad height is the photo field when it parses as an integer, else 110.
                        // With 110, the ad centre sits 55 below pos and the next post starts 110
                        // below. Integer halving drops a unit on odd heights, so 111 also takes
                        // 110.
                        bool ret = int.TryParse(_activity.photo, out height);
                        if (!ret)
                        {
                            height = 110;
                        }

                        pos += Vector3.down * (height / 2);
                        UICtrlItemSmallAdvTexture GGitem = _GGitemPool.GetItem(0, _cachedView.ItemRoot, pos);
                        GGitem.Data = _activity;
                        pos += Vector3.down * (height / 2);
                    }
                }

                // Rows already pooled are reused; past the pool's end a new row is built and
                // added.
                if (i < _dongtaiItemPool.Count)
                {
                    UICtrlItemBarDongtaiList itemStored = new UICtrlItemBarDongtaiList();
                    if (AppManager.Instance.BarPosysData.IsInSetUp)
                    {
                        // In setup mode index started at 0, so itemlist[i] is the same entry as
                        // itemlist[index].
                        itemStored = _dongtaiItemPool.GetItem(i);
                        itemStored.IsBarHome = false;
                        itemStored.Data = itemlist[i];
                        itemStored.Index = i;
                        itemStored.UITrans.localPosition = pos;
                        pos += Vector3.down * itemStored.Height;
                    }
                    else
                    {
                        itemStored = _dongtaiItemPool.GetItem(i);
                        if (itemStored.Data == null)
                        {
                            itemStored.IsBarHome = false;
                            itemStored.Data = itemlist[index];
                            itemStored.Index = index;
                            itemStored.UITrans.localPosition = pos;
                            pos += Vector3.down * itemStored.Height;

                        }
                        else
                        {
                            itemStored.IsBarHome = false;
                            itemStored.Index = index;
                            itemStored.Data = itemlist[index];
                            itemStored.UITrans.localPosition = pos;
                            pos += Vector3.down * itemStored.Height;

                        }
                        itemStored.Visible = true;
                    }
                }
                else
                {
                    // A new row is created at pos under the item root and joins the end of the
                    // pool.
                    UICtrlItemBarDongtaiList item = new UICtrlItemBarDongtaiList();
                    item.Init(_cachedView.ItemRoot, pos);
                    BarDongtaiItem itemdata = itemlist[index];
                    item.IsBarHome = false;
                    item.Data = itemdata;
                    pos += Vector3.down * item.Height;
                    _dongtaiItemPool.Add(item);
                }
            }
            UpdateHasMore();
            // Layout is done: leave setup mode so MoveUp may run, and allow MoveDown again.
            AppManager.Instance.BarPosysData.IsInSetUp = false;
            isUnDown = false;
        }

        /// <summary>
        /// While true, OnMoveUpdate does not call MoveDown. RefurbishPos and OnMoreHandler set it,
        /// and the end of OnUpdateDongtaiList clears it.
        /// </summary>
        private bool isUnDown = false;
        public void OnMoveUpdate()
        {
            // Recycling needs at least three rows.
            if (_dongtaiItemPool.Count < 3) return;

            // Scroll offset plus the top row's y gives how far that row sits above the scroll
            // origin. Past 2000 it is recycled to the bottom: a scroll of 2300 with the top row at
            // 0 gives 2300, so MoveDown runs.
            float height = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (height > 2000)
            {
                if (isUnDown) return;
                MoveDown();
            }
            // When the second row's combined y drops below 0, the list has scrolled back up far
            // enough that the bottom row is brought to the top; this is skipped in setup mode.
            height = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetUnItem(1).UITrans.localPosition.y;
            if (height < 0)
            {
                if (AppManager.Instance.BarPosysData.IsInSetUp) return;
                MoveUp();
            }

        }

        /// <summary>
        /// These guards stop re-entry. When MoveDown stops at the last post with no more pages,
        /// downState stays set, and MoveDown is blocked until MoveUp or UpdateMoveDown clears it.
        /// </summary>
        private bool upState = false;
        private bool downState = false;
        private void MoveUp()
        {
            if (upState || itemlist.Count == 0 || _dongtaiItemPool.GetUnItem(0).Data == null) return;
            upState = true;

            UICtrlItemBarDongtaiList temp = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            UICtrlItemBarDongtaiList source = _dongtaiItemPool.GetUnItem(0);
            // The top row must show a post after the first; 0 means nothing comes before it, and
            // -1 means its post is no longer in the list.
            if (itemlist.IndexOf(source.Data) <= 0)
            {
                upState = false;
                return;
            }
            _dongtaiItemPool.Remove(temp);
            _dongtaiItemPool.Insert(0, temp);

            // The bottom row leaves, so the next-row position moves up by that row's height.
            pos += Vector3.up * temp.Height;
            try
            {
                temp.Data = itemlist[itemlist.IndexOf(source.Data) - 1];
            }
            catch
            {
                return;
            }
            // The post being shown is index 4, the one just above the ad slot, so the ad is placed
            // again half its height above source and the row is given the ad height.
            if (itemlist.IndexOf(source.Data) - 1 == 4 && _activity != null && _activity.smallType == ESmallAdvType.Dongtai && _activity.IsDongtai)
            {
                int height;
                bool ret = int.TryParse(_activity.photo, out height);
                if (!ret)
                {
                    height = 110;
                }

                Vector3 GGpos = source.UITrans.localPosition + Vector3.up * (height / 2);

                UICtrlItemSmallAdvTexture GGitem = _GGitemPool.GetItem(0, _cachedView.ItemRoot, GGpos);
                GGitem.Data = _activity;
                temp.IsCreateGG(height);

            }
            // The new top row sits its own height above the old top row.
            temp.UITrans.localPosition = new Vector3(0, source.UITrans.localPosition.y + temp.Height, 0);
            upState = false;
            downState = false;
        }

        private void MoveDown()
        {
            if (downState || itemlist.Count == 0) return;
            downState = true;

            UICtrlItemBarDongtaiList source = _dongtaiItemPool.GetUnItem(0);
            UICtrlItemBarDongtaiList temp = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            // Stops when the bottom row is empty or already shows the last post. If more pages
            // exist, the guard is released so the move retries after the list grows; otherwise
            // downState stays set.
            if (temp.Data == null || itemlist.IndexOf(temp.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.BarPosysData.GetHasMore(BarPosts.BarHot))
                {
                    downState = false;
                    return;
                }
                return;
            }
            _dongtaiItemPool.Remove(source);
            _dongtaiItemPool.Add(source);
            try
            {
                source.Data = itemlist[itemlist.IndexOf(temp.Data) + 1];
            }
            catch
            {
                return;
            }
            // The ad sits near post 5, so it is hidden once the bottom row moves past post 26;
            // moving to post 27 hides it.
            if ((itemlist.IndexOf(temp.Data) + 1) > 26)
            {
                _GGitemPool.SetActive(false);
            }
            // The recycled row takes the next slot below the last row.
            source.UITrans.localPosition = pos;
            pos += Vector3.down * source.Height;
            downState = false;
        }

        /// <summary>
        /// Clears the MoveDown block left when the end of the list was reached.
        /// </summary>
        public void UpdateMoveDown()
        {
            if (!_isInit || !_isOpen) return;
            downState = false;
        }

        /// <summary>
        /// Enters setup mode. It hides the ad and sets IsInSetUp, so the next layout starts from
        /// post 0 at the origin and MoveUp is skipped. It also blocks MoveDown and clears row data,
        /// so MoveUp returns on a null top row.
        /// </summary>
        public void RefurbishPos()
        {
            _GGitemPool.SetActive(false);
            AppManager.Instance.BarPosysData.IsInSetUp = true;
            isUnDown = true;
            pos = Vector3.zero;

            if (_dongtaiItemPool.Count > 0)
            {
                _dongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _dongtaiItemPool.Count; i++)
            {
                UICtrlItemBarDongtaiList source = _dongtaiItemPool.GetItem(i);
                source.Data = null;
            }
        }

        /// <summary>
        /// For the same ad id, the stored activity is updated in place; otherwise the new one
        /// replaces it. Either way the ad is re-armed and rows are laid out again from the current
        /// top row.
        /// </summary>
        private void UpdateActivity(EActivity activity)
        {
            if (!_isOpen || !_isInit) return;

            if (_activity != null && _activity.id == activity.id)
            {
                _activity.Copy(activity);
            }
            else
            {
                _activity = activity;
            }
            IsCreateGG = true;
            if(_dongtaiItemPool.Count>0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            OnUpdateDongtaiList();
        }

        /// <summary>
        /// With no further pages, load-more is turned off and the scroll view shows its no-more
        /// state.
        /// </summary>
        private void UpdateHasMore()
        {
            if (AppManager.Instance.BarPosysData.GetHasMore(BarPosts.BarHot))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        //动态列表点赞状态更改时，刷新list列表
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            if (!_isInit || !_isOpen) return;

            // Checks every pooled row; only rows whose post matches both the content type and the
            // id redraw.
            foreach (UICtrlItemBarDongtaiList item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.contentType == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
            Debug.Log("更新赞2");
        }


        /// <summary>
        /// Full refresh: resets rows, then asks for page 1 of the newest hot posts and the feed ad
        /// info; StopLoad runs when the list answers.
        /// </summary>
        public void OnRefreshHandler()
        {
            if (_isInit && _cachedView != null)
            {
                RefurbishPos();
                AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.BarHot, 1, 0, StopLoad);
                AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
                _cachedView.ScrollView.DragToRefresh.NormalRefresh("_HotPosts");
            }
        }

        /// <summary>
        /// Load-more holds back MoveDown while waiting and leaves setup mode, so the next layout
        /// resumes from the current top row. The page number comes from BarPosysData.
        /// </summary>
        public void OnMoreHandler()
        {
            isUnDown = true;
            AppManager.Instance.BarPosysData.IsInSetUp = false;
            if (_dongtaiItemPool.Count > 0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            AppManager.Instance.BarPosysData.SendGetMoreBarDongtaiList(BarPosts.BarHot, AppManager.Instance.BarPosysData.Page, 0, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();

        }

        /// <summary>
        /// Unlike OnRefreshHandler, this does not reset rows, so new data is laid out from the
        /// current top post; the ad is re-armed.
        /// </summary>
        public void DragRefresh()
        {
            IsCreateGG = true;
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.BarHot, 1, 0, StopLoad);
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_HotPosts");
        }

        /// <summary>
        /// Closes the loading tip opened in Open and lets the scroll view finish its refresh.
        /// </summary>
        public void StopLoad()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        /// <summary>
        /// After new data arrives, has-more is checked again to enable or end load-more.
        /// </summary>
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();

        }

         /// <summary>
         /// The Android back key is also passed to ShareManager's home-press handling.
         /// </summary>
         public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }


    }
}
