/*
 * Shows the BarSqueue list of AppManager.Instance.BarPosysData in a scroll view. The list is
 * backed by at most 20 pooled UICtrlItemBarDongtaiList rows, plus one UICtrlItemSmallAdvTexture
 * row for _activity placed before entry 5. Opening, closing and OnRefreshHandler reset the layout
 * through RefurbishPos and request fresh data; the events registered in Awake then rebuild the
 * rows in OnUpdateDongtaiList. Each frame OnMoveUpdate compares the top rows with the scroll
 * offset and calls MoveDown or MoveUp, which move one row between the pool's ends. All rows share
 * the cursor pos, and BarPosysData.IsInSetUp decides whether a rebuild starts at the first entry
 * or keeps the current window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlBarSquarePanel
        : UICtrlViewRelateBase<UIViewBarSquarePanel>
    {

        /// <summary>
        /// When true, the next rebuild that reaches entry 5 places the _activity row; Open,
        /// OnUpdateNewDongtaiList, DragRefresh and UpdateActivity set it, and placing the row
        /// clears it.
        /// </summary>
        public bool IsCreateGG = false;
        
        UIItemPool<UICtrlItemSmallAdvTexture> _GGitemPool = new UIItemPool<UICtrlItemSmallAdvTexture>();
        UIItemPool<UICtrlItemBarDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemBarDongtaiList>();

        /// <summary>
        /// The entry shown by the _GGitemPool row; UpdateActivity replaces it, or copies into it
        /// when the id is unchanged.
        /// </summary>
        private EActivity _activity;
        /// <summary>
        /// While true, OnMoveUpdate skips MoveDown; RefurbishPos and OnMoreHandler set it, and a
        /// rebuild that finds entries clears it.
        /// </summary>
        private bool IsUnDown;
        /// <summary>
        /// upState and downState keep MoveUp and MoveDown from running again while a move is
        /// already marked in progress.
        /// </summary>
        private bool upState;
        private bool downState;
        /// <summary>
        /// Snapshot of the list the rows point into; MoveUp and MoveDown find a row's neighbour
        /// entry by IndexOf on it.
        /// </summary>
        public List<BarDongtaiItem> itemlist = new List<BarDongtaiItem>();
        /// <summary>
        /// Layout cursor: the local y just below the lowest placed row. Rows are laid downward from
        /// it by their Height, and every recycle moves it.
        /// </summary>
        private Vector3 pos = Vector3.zero;

        #region 数据更新和id更新
        /// <summary>
        /// Handlers registered here check _isInit and usually _isOpen themselves, so events that
        /// arrive before Init or while closed are mostly ignored.
        /// </summary>
        public override void Awake()
        {
            AddListener("OnUpdateBarPostsDongtaiList", OnUpdateDongtaiList);
            AddListener("UpdateBarPostsMoveDown", UpdateMoveDown);
            AddListener("OnUpdateBarPostsNewDongtaiList", OnUpdateNewDongtaiList);
            this.AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
            this.AddListener<EActivity>("OnUpdateDongtaiGG", UpdateActivity);


        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _cachedView.uictrl = this;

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
            // The UICtrlJiaZaiTips opened here is closed again by StopLoad, the callback of the
            // newest-list request.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            IsCreateGG = true;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            OnRefreshHandler();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Resetting on close clears every row's Data and sets IsInSetUp, so the next open lays
            // the list out again from the top.
            RefurbishPos();

            return true;
        }

        public override void Update()
        {
            base.Update();

            if (_uiPanel == null || !_isOpen)
            {
                return;
            }

            OnMoveUpdate();
        }
        #region 更新数据表
        private void OnUpdateNewDongtaiList()
        {
            if (!_isInit)
                return;
            // Only _isInit is checked here, so IsCreateGG is set even while closed, and
            // OnUpdateDongtaiList then skips the rebuild.
            IsCreateGG = true;
            OnUpdateDongtaiList();
        }

        private void OnUpdateDongtaiList()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // The rebuild keeps the current window: pos starts at the top row's position, and
            // index becomes that row's entry in the new list, matched by id, or 0 if no entry
            // matches.
            if (_dongtaiItemPool.Count > 0)
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;

            // Every row and the _activity row are hidden before the refill; rows the loop does not
            // reach stay hidden.
            _dongtaiItemPool.SetActive(false);
            _GGitemPool.SetActive(false);
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            //得到动态列表
            itemlist = AppManager.Instance.BarPosysData.GetBarDongtaiListByType(BarPosts.BarSqueue);
            // With an empty list the rows stay hidden, and IsInSetUp and IsUnDown keep their
            // current values.
            if (itemlist.Count == 0)
                return;
            int index = 0;
            if (_dongtaiItemPool.Count > 0 && _dongtaiItemPool.GetItem(0).Data != null)
                foreach (var item in itemlist)
                    if (item.id == _dongtaiItemPool.GetItem(0).Data.id)
                    {
                        index = itemlist.IndexOf(item);
                        break;
                    }
            // After RefurbishPos the rebuild restarts at entry 0 and y 0 instead of keeping the
            // window.
            if (AppManager.Instance.BarPosysData.IsInSetUp)
            {
                index = 0;
                pos = Vector3.zero;
            }
            // j counts rows up to 20, the pool's largest size, while index walks itemlist from the
            // start entry; whichever limit comes first ends the loop.
            for (int j = 0; index < itemlist.Count && j < 20; j++, index++)
            {//动态
                // The _activity row is placed once per IsCreateGG, just before entry 5, and only
                // for a Dongtai small type.
                if (index == 5 && _activity != null && _activity.smallType == ESmallAdvType.Dongtai && IsCreateGG)
                {
                    IsCreateGG = false;
                    if (_activity.IsDongtai)
                    {
                        int height;
                        // The row's height is _activity.photo parsed as an int, or 110 if that
                        // fails. The row is centred half a height below the cursor, and the cursor
                        // then moves another half; with 110 that is 55 + 55, and with 111 the
                        // integer halves also give 55 + 55 = 110.
                        bool result = int.TryParse(_activity.photo, out height);
                        height = result ? height : 110;
                        pos += Vector3.down * (height / 2);
                        UICtrlItemSmallAdvTexture item = _GGitemPool.GetItem(0, _cachedView.ItemRoot, pos);
                        item.Data = _activity;
                        pos += Vector3.down * (height / 2);
                    }
                }
                // Rows already pooled are reused in order; in IsInSetUp mode index equals j, so
                // itemlist[j] is the same entry.
                if (j < _dongtaiItemPool.Count)
                {
                    UICtrlItemBarDongtaiList item = new UICtrlItemBarDongtaiList();
                    if (AppManager.Instance.BarPosysData.IsInSetUp)
                    {
                        item = _dongtaiItemPool.GetItem(j);
                        item.IsBarHome = false;
                        item.Data = itemlist[j];
                        item.Index = j;
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * item.Height;
                    }
                    else
                    {
                        item = _dongtaiItemPool.GetItem(j);
                        // Both branches set the same Index, Data and position, whether or not the
                        // row held data before.
                        if (item.Data == null)
                        {
                            item.IsBarHome = false;
                            item.Data = itemlist[index];
                            item.Index = index;
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        else
                        {
                            item.IsBarHome = false;
                            item.Index = index;
                            item.Data = itemlist[index];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }

                        item.Visible = true;
                    }
                }
                else
                {
                    // Past the pool's size a new row is created at the cursor and added, which is
                    // how the pool grows toward 20 rows.
                    UICtrlItemBarDongtaiList item = new UICtrlItemBarDongtaiList();
                    item.Init(_cachedView.ItemRoot, pos);
                    var dynamicData = itemlist[index];
                    item.IsBarHome = false;
                    item.Data = dynamicData;
                    pos += Vector3.down * item.Height;
                    _dongtaiItemPool.Add(item);

                }
            }
            UpdateHasMore();
            // Clearing both flags lets later rebuilds keep the window and lets OnMoveUpdate call
            // MoveDown again.
            AppManager.Instance.BarPosysData.IsInSetUp = false;
            IsUnDown = false;
        }
        #endregion
        #region 移动复用
        public void OnMoveUpdate()
        {
            // Adds the scroll view's local y to a row's local y to get its offset, and needs at
            // least 3 rows. A top row at -500 with the view at 2600 gives 2100 > 2000, so it moves
            // to the bottom; a second row at -300 with the view at 250 gives -50 < 0, so the
            // bottom row moves to the top.
            if (_dongtaiItemPool.Count < 3)
                return;
            float y = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 2000f)
            {
                if (IsUnDown)
                    return;
                MoveDown();
            }
            y = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetUnItem(1).UITrans.localPosition.y;
            if (y < 0f)
            {
                if (AppManager.Instance.BarPosysData.IsInSetUp)
                    return;
                else
                    MoveUp();
            }
        }



        private void MoveUp()
        {
            // Moves the bottom row above the top row and gives it the entry before the top row's.
            // Nothing happens when the top row has no data or already holds entry 0.
            if (upState)
                return;
            if (itemlist.Count == 0)
                return;
            if (_dongtaiItemPool.GetUnItem(0).Data == null)
                return;

            upState = true;
            var downItem = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            var upItem = _dongtaiItemPool.GetUnItem(0);
            if (itemlist.IndexOf(upItem.Data) <= 0)
            {
                upState = false;
                return;
            }

            _dongtaiItemPool.Remove(downItem);
            _dongtaiItemPool.Insert(0, downItem);
            // The bottom slot is vacated, so the cursor rises by that row's height taken before
            // its Data changes.
            pos += Vector3.up * downItem.Height;

            try { downItem.Data = itemlist[itemlist.IndexOf(upItem.Data) - 1]; }
            catch { return; }
            // When the moved row gets entry 4, the _activity row is centred half its height above
            // entry 5's row, the slot a rebuild gives it, and the moved row gets that height
            // through IsCreateGG.
            if (itemlist.IndexOf(upItem.Data) - 1 == 4 && _activity != null && _activity.smallType == ESmallAdvType.Dongtai && _activity.IsDongtai)
            {
                int height;
                bool result = int.TryParse(_activity.photo, out height);
                height = result ? height : 110;
                Vector3 aa = upItem.UITrans.localPosition + Vector3.up * (height / 2);
                UICtrlItemSmallAdvTexture item = _GGitemPool.GetItem(0, _cachedView.ItemRoot, aa);
                item.Data = _activity;
                downItem.IsCreateGG(height);
            }

            downItem.UITrans.localPosition = new Vector3(0, upItem.UITrans.localPosition.y + downItem.Height);
            upState = false;
            downState = false;
        }


        private void MoveDown()
        {
            // Moves the top row to the cursor, gives it the entry after the bottom row's, and
            // advances the cursor by its new height. At the list end, downState is reset only if
            // GetHasMore reports more data; otherwise it stays set, and MoveDown stays blocked
            // until MoveUp or UpdateMoveDown clears it.
            if (downState)
                return;
            if (itemlist.Count == 0)
                return;
            downState = true;
            var upItem = _dongtaiItemPool.GetUnItem(0);
            var downItem = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            if (downItem.Data == null || itemlist.IndexOf(downItem.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.BarPosysData.GetHasMore(BarPosts.BarSqueue))
                {
                    downState = false;
                    return;
                }
                return;
            }

            _dongtaiItemPool.Remove(upItem);
            _dongtaiItemPool.Add(upItem);

            try { upItem.Data = itemlist[itemlist.IndexOf(downItem.Data) + 1]; }
            catch { return; }

            // From entry 27 on, a full pool of 20 starts at entry 8 or later, past the _activity
            // row before entry 5, so that row is hidden.
            if (itemlist.IndexOf(downItem.Data) + 1 > 26)
            {
                _GGitemPool.SetActive(false);
            }
            upItem.UITrans.localPosition = pos;
            pos += Vector3.down * upItem.Height;

            downState = false;
        }
        /// <summary>
        /// 界面加载滚动
        /// </summary>
        public void UpdateMoveDown()
        {
            if (!_isInit || !_isOpen)
                return;
            // Clearing downState lets MoveDown run again after it stopped at the list end.
            downState = false;
        }
        /// <summary>
        /// 刷新位置
        /// </summary>
        public void RefurbishPos()
        {
            // Prepares a full reload: IsInSetUp makes the next rebuild start at entry 0, IsUnDown
            // blocks MoveDown, and null Data leaves no row to match in a rebuild or to recycle in
            // MoveUp.
            _GGitemPool.SetActive(false);
            AppManager.Instance.BarPosysData.IsInSetUp = true;
            IsUnDown = true;
            pos = Vector3.zero;
            if (_dongtaiItemPool.Count > 0)
                _dongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _dongtaiItemPool.Count; i++)
            {
                var item = _dongtaiItemPool.GetItem(i);
                item.Data = null;
            }
        }
        /// <summary>
        /// 更新广告位
        /// </summary>
        /// <param name="activity"></param>
        public void UpdateActivity(EActivity activity)
        {
            if (_isOpen == false || _isInit == false)
            {
                return;
            }
            // A new id replaces _activity; the same id copies into the existing object, which the
            // _GGitemPool row may already hold as its Data.
            if (_activity == null || _activity.id != activity.id)
            {
                _activity = activity;
            }
            else
            {
                _activity.Copy(activity);
            }
            IsCreateGG = true;
            if (_dongtaiItemPool.Count > 0)
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            OnUpdateDongtaiList();
        }
        #endregion
        #endregion
        #region 界面控件绑定        
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            if (_isInit == false || _isOpen == false)
            {
                return;
            }
          
     
            // Only rows whose Data matches both content type and id are updated; rows without data
            // are skipped.
            foreach (var item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null)
                {
               
                    if (item.Data.contentType == type && item.Data.id == id)
                    {
                        item.UpdateItem();
                    }
                }
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public void OnRefreshHandler()
        {
            if (_isInit && _cachedView != null)
            {
                // RefurbishPos runs before the requests so the next rebuild starts at the top.
                RefurbishPos();
                //发送请求得到动态列表
                AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.BarSqueue, 1, 0, StopLoad);
                //发送小广告位请求
                AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
                _cachedView.ScrollView.DragToRefresh.DragToRefresh("_BarSquare");
            }
        }

        public void OnMoreHandler()
        {
                // Blocking MoveDown and clearing IsInSetUp means the rebuild after this request
                // keeps the current window; the page number comes from BarPosysData.Page.
                IsUnDown = true;
                AppManager.Instance.BarPosysData.IsInSetUp = false;
                if (_dongtaiItemPool.Count > 0)
                    pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
                AppManager.Instance.BarPosysData.SendGetMoreBarDongtaiList(BarPosts.BarSqueue, AppManager.Instance.BarPosysData.Page, 0, StopGetMoreLoad);
                _cachedView.ScrollView.DragToRefresh.DragToGetMore();
       
        }

        public void DragRefresh()
        {
            // Unlike OnRefreshHandler this does not call RefurbishPos, so the next rebuild keeps
            // the current window.
            IsCreateGG = true;
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.BarSqueue, 1, 0, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_BarSquare");
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
        }

        public void StopLoad()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            // After a get-more reply, drag-for-more is re-enabled or disabled from GetHasMore.
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #endregion

        private void UpdateHasMore()
        {
            if (AppManager.Instance.BarPosysData.GetHasMore(BarPosts.BarSqueue))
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
        /// android返回键
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }
    }
}
