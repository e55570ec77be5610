/*
 * Shows one of two bar lists, FollowBar or RecomHotBar, chosen by tabs and kept in _type, in a
 * scroll view backed by at most 20 pooled UICtrlItemBarPosts rows. A tab switch hides the rows,
 * calls RefurbishPos and requests the newest list; both list-update events then rebuild through
 * OnUpdateNewQuestionList. Each frame OnMoveUpdate compares the top rows with the scroll offset
 * and calls MoveDown or MoveUp, which move one row between the pool's ends and keep the shared
 * cursor pos at the bottom of the layout. BarPosysData.IsInSetUp decides whether a rebuild starts
 * at the first entry or keeps the current window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlGoToBarPanel
        : UICtrlViewRelateBase<UIViewGoToBarPanel>
    {
        /// <summary>
        /// The list being shown; requests, more-data checks and rebuilds all read it, so tab
        /// handlers set it before sending a request.
        /// </summary>
        BarPosts _type;

        static UICtrlGoToBarPanel _instance;

        int qHeight;
        /// <summary>
        /// While true, OnMoveUpdate skips MoveDown; RefurbishPos and OnMoreHandler set it, and each
        /// rebuild clears it.
        /// </summary>
        bool IsUnDown = false;
        /// <summary>
        /// upState and downState keep MoveUp and MoveDown from running again while a move is marked
        /// in progress.
        /// </summary>
        bool upState;
        bool downState;

        UIItemPool<UICtrlItemBarPosts> _barPostsItemPool = new UIItemPool<UICtrlItemBarPosts>();
        List<BarPostsInfo> itemlist = new List<BarPostsInfo>();

        /// <summary>
        /// Layout cursor: the local y just below the lowest placed row, moved by every rebuild and
        /// recycle.
        /// </summary>
        Vector3 pos = new Vector3(0, 0, 0);

        public static UICtrlGoToBarPanel Instance
        {
            get
            {
                // GUIManager is asked only while the cache is null, so a null result is tried
                // again on the next access.
                var ctrl = (_instance == null) ? GUIManager.Instance.GetUI<UICtrlGoToBarPanel>() : _instance;
                _instance = ctrl;
                return ctrl;
            }
        }

        #region 数据更新和id更新
        public override void Awake()
        {
            // Both list-update events share one handler because the list to read is picked by
            // _type.
            AddListener("UpdateBarPostsListMoveDown", UpdateMoveDown);
            AddListener("OnUpdateNewBarPostsList", OnUpdateNewQuestionList);
            AddListener("OnUpdateBarPostsList", OnUpdateNewQuestionList);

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
            // RefreshPanel picks the starting tab, and that tab handler sends the first request.
            RefreshPanel();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }

            // Resetting on close sets IsInSetUp and clears row data, so the next open starts from
            // the top.
            RefurbishPos();

            return true;
        }

        public void OnClickAttenBarPosts()
        {
            // Without login the unlogin message is shown and _type stays unchanged.
            if (!AppManager.Instance.UserData.IsLogin)
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
                return;
            }
            // The empty hint appears at once; OnUpdateNewQuestionList hides it again when the
            // followed list is not empty.
            _cachedView.tipNonebar.gameObject.SetActive(true);
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            _type = BarPosts.FollowBar;
            _barPostsItemPool.SetActive(false);
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.FollowBar, 1, 0, StopLoad);
            // RefurbishPos sets IsInSetUp and clears row data, so the next rebuild for the new
            // _type starts at entry 0.
            RefurbishPos();
            // Slides the underline to x -178 in 0.2 s and gives this tab's label the 224/62/63
            // colour and the other 64/64/64; OnClickRecomHotBar mirrors this at x 168.
            iTween.moveTo(_cachedView.line.gameObject, 0.2f, 0, new Vector3(-178, -82, 0));
            _cachedView.attenBarLabel.color = new Color(224f / 255, 62f / 255, 63f / 255);
            _cachedView.recomBarLabel.color = new Color(64f / 255, 64f / 255, 64f / 255);
        }

        public void OnClickRecomHotBar()
        {
            // The empty hint belongs only to the followed list, so it is hidden for this tab,
            // which also needs no login.
            _cachedView.tipNonebar.gameObject.SetActive(false);
            iTween.moveTo(_cachedView.line.gameObject, 0.2f, 0, new Vector3(168, -82, 0));
            _cachedView.attenBarLabel.color = new Color(64f / 255, 64f / 255, 64f / 255);
            _cachedView.recomBarLabel.color = new Color(224f / 255, 62f / 255, 63f / 255);
            _type = BarPosts.RecomHotBar;
            _barPostsItemPool.SetActive(false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.RecomHotBar, 1, 0, StopLoad);
            RefurbishPos();

        }
        #endregion
        #region 更新数据表

        public override void Update()
        {
            base.Update();

            if (_uiPanel == null || !_isOpen)
            {
                return;
            }

            OnMoveUpdate();

        }
        #region 更新所有条目
        public void OnUpdateNewQuestionList()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // The rebuild keeps the current window: pos starts at the top row's position, and
            // index becomes the entry whose barid matches the top row's data, or 0 if none does.
            if (_barPostsItemPool.Count > 0)
                pos = _barPostsItemPool.GetItem(0).UITrans.localPosition;
            itemlist = AppManager.Instance.BarPosysData.GetBarPostsListByType(_type);
            var index = 0;
            _barPostsItemPool.SetActive(false);
            if (_barPostsItemPool.Count > 0 && _barPostsItemPool.GetUnItem(0).Data != null)
            {
                foreach (var item in itemlist)
                {
                    if (item.barid == _barPostsItemPool.GetUnItem(0).Data.barid)
                    {
                        index = itemlist.IndexOf(item);
                        break;
                    }
                }
            }
            // After RefurbishPos the rebuild restarts at entry 0 and y 0.
            if (AppManager.Instance.BarPosysData.IsInSetUp)
            {
                index = 0;
                pos = new Vector3(0, 0, 0);
                // Scrolling is enabled only with more than 9 entries: 9 leaves it off, 10 turns it
                // on.
                _cachedView.ScrollView.enabled = itemlist.Count > 9 ? true : false;
            }
            // At most 20 rows; an empty list skips the loop but still updates the more-data state
            // and the empty hint below.
            for (int i = 0; index < itemlist.Count && i < 20; i++, index++)
            {
                // Pooled rows are reused in order; in IsInSetUp mode index equals i, so
                // itemlist[i] is the same entry.
                if (i < _barPostsItemPool.Count)
                {
                    UICtrlItemBarPosts item = new UICtrlItemBarPosts();
                    if (AppManager.Instance.BarPosysData.IsInSetUp)
                    {
                        item = _barPostsItemPool.GetUnItem(i);
                        item.Data = itemlist[i];
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * item.Height;
                    }
                    else
                    {
                        item = _barPostsItemPool.GetUnItem(i);
                        // Both branches set the same Data and position, whether or not the row
                        // held data.
                        if (item.Data == null)
                        {

                            item.Data = itemlist[index];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        else
                        {
                            item.Data = itemlist[index];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * item.Height;
                        }
                        item.Visible = true;

                    }

                }
                else
                {
                    // Past the pool's size a new row is created at the cursor and added, growing
                    // the pool toward 20.
                    UICtrlItemBarPosts item = new UICtrlItemBarPosts();
                    item.Init(_cachedView.ItemRoot, pos);
                    var itemposts = itemlist[index];
                    item.Data = itemposts;
                    pos += Vector3.down * item.Height;
                    _barPostsItemPool.Add(item);
                }
            }

            UpdateHasMore();
            // Clearing both flags lets later rebuilds keep the window and lets OnMoveUpdate call
            // MoveDown again.
            AppManager.Instance.BarPosysData.IsInSetUp = false;
            IsUnDown = false;
            if (_type == BarPosts.FollowBar)
            {
                _cachedView.tipNonebar.gameObject.SetActive(itemlist.Count == 0 ? true : false);
            }
        }
        #endregion
        #endregion
        #region 移动复用
        public void OnMoveUpdate()
        {
            // Adds the scroll view's local y to a row's y, and needs at least 2 rows. The top row
            // past 1000 triggers MoveDown. The second row's sum plus 50 below 0 triggers MoveUp:
            // at -300 with the view at 240, -300 + 240 + 50 = -10, so the bottom row moves up.
            if (_barPostsItemPool.Count < 2)
                return;
            float y = _cachedView.ScrollView.transform.localPosition.y + _barPostsItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 1000f)
            {
                if (IsUnDown)
                    return;
                MoveDown();
            }
            y = _cachedView.ScrollView.transform.localPosition.y + _barPostsItemPool.GetUnItem(1).UITrans.localPosition.y + 50;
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
            // Nothing happens when the top row has no data or holds entry 0.
            if (upState)
                return;
            if (itemlist.Count == 0)
                return;
            if (_barPostsItemPool.GetUnItem(0).Data == null)
                return;

            upState = true;
            var downItem = _barPostsItemPool.GetUnItem(_barPostsItemPool.Count - 1);
            var upItem = _barPostsItemPool.GetUnItem(0);
            if (itemlist.IndexOf(upItem.Data) <= 0)
            {
                upState = false;
                return;
            }

            _barPostsItemPool.Remove(downItem);
            _barPostsItemPool.Insert(0, downItem);
            // The bottom slot is vacated, so the cursor rises by that row's height taken before
            // its Data changes.
            pos += Vector3.up * downItem.Height;
            try { downItem.Data = itemlist[itemlist.IndexOf(upItem.Data) - 1]; }
            catch { return; }
            downItem.UITrans.localPosition = new Vector3(0, upItem.UITrans.localPosition.y + downItem.Height);
            upState = false;
            downState = false;
        }


        private void MoveDown()
        {
            // Moves the top row to the cursor, gives it the entry after the bottom row's, and
            // advances the cursor by its new height. At the list end, downState is reset only when
            // GetBarHasMore reports more for _type; otherwise it stays set until MoveUp or
            // UpdateMoveDown clears it.
            if (downState)
                return;
            if (itemlist.Count == 0)
                return;
            downState = true;
            var upItem = _barPostsItemPool.GetUnItem(0);
            var downItem = _barPostsItemPool.GetUnItem(_barPostsItemPool.Count - 1);
            if (downItem.Data == null || itemlist.IndexOf(downItem.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.BarPosysData.GetBarHasMore(_type))
                {
                    downState = false;
                    return;
                }
                return;
            }

            _barPostsItemPool.Remove(upItem);
            _barPostsItemPool.Add(upItem);

            try { upItem.Data = itemlist[itemlist.IndexOf(downItem.Data) + 1]; }
            catch { return; }


            upItem.UITrans.localPosition = pos;
            pos += Vector3.down * upItem.Height;
            // The scroll view's mCalculatedBounds flag is reset after the layout has grown
            // downward.
            _cachedView.ScrollView.mCalculatedBounds = false;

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
            // blocks MoveDown, and null Data leaves no row to match or to recycle upward.
            AppManager.Instance.BarPosysData.IsInSetUp = true;
            IsUnDown = true;
            pos = new Vector3(0, 0, 0);
            if (_barPostsItemPool.Count > 0)
                _barPostsItemPool.GetItem(0).UITrans.localPosition = pos;
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _barPostsItemPool.Count; i++)
            {
                var item = _barPostsItemPool.GetItem(i);
                item.Data = null;
            }
        }

        /// <summary>
        /// 刷新界面状态
        /// </summary>
        public override void RefreshPanel()
        {
            base.RefreshPanel();
            if (!_isInit)
            {
                return;
            }

            // A logged-in user who follows bars starts on FollowBar; everyone else starts on
            // RecomHotBar.
            if (AppManager.Instance.UserData.IsLogin)
            {
                if (AppManager.Instance.UserData.HasAttenBar)
                {
                    OnClickAttenBarPosts();
                }
                else
                {
                    OnClickRecomHotBar();
                }
            }
            else
            {
                OnClickRecomHotBar();
            }
        }
        #endregion

        #region 界面控件绑定        

        public void OnMoreHandler()
        {
                // Blocking MoveDown and clearing IsInSetUp means the rebuild after this request
                // keeps the current window. Only the two known _type values send a request, but
                // DragToGetMore runs either way.
                IsUnDown = true;
                AppManager.Instance.BarPosysData.IsInSetUp = false;
                if (_barPostsItemPool.Count > 0)
                    pos = _barPostsItemPool.GetUnItem(0).UITrans.localPosition;
                if (_type == BarPosts.FollowBar)
                {
                    AppManager.Instance.BarPosysData.SendGetMoreBarDongtaiList(BarPosts.FollowBar, AppManager.Instance.BarPosysData.Page, 0, StopGetMoreLoad);
                }
                else if (_type == BarPosts.RecomHotBar)
                {
                    AppManager.Instance.BarPosysData.SendGetMoreBarDongtaiList(BarPosts.RecomHotBar, AppManager.Instance.BarPosysData.Page, 0, StopGetMoreLoad);
                }
                _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            // Any _type other than FollowBar reloads RecomHotBar; unlike a tab switch,
            // RefurbishPos is not called, so the next rebuild keeps the window.
            if (_type == BarPosts.FollowBar)
                AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.FollowBar, 1, 0, StopLoad);
            else
                AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.RecomHotBar, 1, 0, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_barpostslist");
        }

        public void StopLoad()
        {
            // Closes the UICtrlJiaZaiTips opened by the tab handlers once the newest-list request
            // calls back.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            // After a get-more reply, drag-for-more is re-enabled or disabled from GetBarHasMore
            // for the current _type.
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #endregion

        private void UpdateHasMore()
        {
            if (AppManager.Instance.BarPosysData.GetBarHasMore(_type))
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
