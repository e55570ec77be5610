/*
 * Shows a scrolling list of the people one user follows, or of that user's fans, using a fixed
 * pool of recycled row items. The static userId and type choose the user and the list and must be
 * set before the panel opens. Open and RefreshPanel either request fresh data or restore a list
 * and scroll position saved on the two stacks. Each list-update event calls OnUpdateList, which
 * fills up to 20 rows from itemlist. Every frame, OnMoveUpdate moves the top row to the bottom, or
 * the bottom row to the top, as the view scrolls. The pull-to-refresh and get-more callbacks set
 * the IsUnUp and IsUnDown flags, and OnUpdateList reads them on the next rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using E;
using UnityEngine;
using LitJson;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlUserAttentionList : UICtrlViewRelateBase<UIViewUserAttentionList>
    {
        #region
        private static UICtrlUserAttentionList _instance;
        public static UICtrlUserAttentionList Instance
        {
            get
            {
                // Looks up the instance through GUIManager on first use and caches it, so later
                // reads skip the lookup.
                UICtrlUserAttentionList instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlUserAttentionList>() : _instance;
                _instance = instance;
                return instance;
            }
        }
        #endregion
        /// <summary>
        /// Set by Open so that the first OnUpdateList after opening leaves the loading tip open;
        /// the next update, after the server replies, closes it.
        /// </summary>
        private bool IsJiaZai;
        private UIItemPool<UICtrlItemUserInfo> _itemPool = new UIItemPool<UICtrlItemUserInfo>();
        private UIItemPool<UICtrlItemMoreInformation> _getMoreItemPool = new UIItemPool<UICtrlItemMoreInformation>();
        /// <summary>
        /// Static, so whoever opens the panel sets these beforehand; every request and list choice
        /// in this class reads them.
        /// </summary>
        public static int userId;
        public static EAttentionPanelType type;
        /// <summary>
        /// Filled in pairs with CachUserInfo: RefreshPanel pops one scroll position and one list
        /// together when the panel is reopened by return.
        /// </summary>
        public System.Collections.Generic.Stack<UnityEngine.Vector3> ReturnPos = new System.Collections.Generic.Stack<UnityEngine.Vector3>();
        public System.Collections.Generic.Stack<List<UserInfo>> CachUserInfo = new System.Collections.Generic.Stack<List<UserInfo>>();
        public List<UserInfo> itemlist = new List<UserInfo>();
        /// <summary>
        /// Layout cursor: the local position where the next row goes at the bottom of the list.
        /// Each placed row moves it down by that row's height.
        /// </summary>
        Vector3 pos = new Vector3();
        /// <summary>
        /// While set, IsUnDown stops OnMoveUpdate from recycling rows downward. While set, IsUnUp
        /// makes OnUpdateList restart at the top of the list. OnUpdateList clears both.
        /// </summary>
        private bool IsUnDown;
        private bool IsUnUp;
        /// <summary>
        /// Guards against re-entry into MoveUp and MoveDown; MoveDown can leave downState set at
        /// the end of a list with nothing more to load.
        /// </summary>
        bool upState;
        bool downState;
        public UICtrlUserAttentionList()
            : base()
        {
        }
        public override void Awake()
        {
            AddListener("OnUpdateFanListInfo", OnUpdateFanListInfo);
            AddListener("OnUpdateAttentionListInfo", OnUpdateAttentionListInfo);
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Must be set before RefreshPanel, because RefreshPanel calls OnUpdateList, which
            // reads this flag and then clears it.
            IsJiaZai = true;
            RefreshPanel();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // RefurbishPos clears every row's Data, so a later OnUpdateList rebuilds the rows from
            // the top.
            AppManager.Instance.UserData.SendGetUserInfo();
            RefurbishPos();
            return true;
        }
        public Vector3 GetScrollPos()
        {
            return _cachedView.ScrollView.transform.localPosition;
        }
        public override void Update()
        {
            base.Update();

            // Rows are only recycled while the panel exists and is open.
            if (!_uiPanel || !_isOpen)
            {
                return;
            }        
            OnMoveUpdate();
        }
        public void OnMoveUpdate()
        {
            // Recycling looks at rows 0 and 1 and moves the last row, so fewer than three rows are
            // left as laid out.
            if (_itemPool.Count < 3)
                return;

            // Row 0's position after scrolling, for example scroll y 800 plus row y 0 gives 800,
            // which is above 700, so the top row is moved to the bottom. When IsUnDown is set this
            // return also skips the upward check below.
            float move = _cachedView.ScrollView.transform.localPosition.y + _itemPool.GetUnItem(0).UITrans.localPosition.y;
            if (move > 700)
            {
                if (IsUnDown)
                    return;
                MoveDown();
            }
            // Row 1's position after scrolling, for example scroll y 50 plus row y -100 gives -50;
            // a negative value means space has opened above the list, so the bottom row is moved
            // to the top.
            move = _cachedView.ScrollView.transform.localPosition.y + _itemPool.GetUnItem(1).UITrans.localPosition.y;
            if (move < 0)
            {
                if (IsUnUp)
                    return;
                MoveUp();
            }
        }
        void MoveUp()
        {
            if (upState)
                return;
            if (itemlist.Count == 0)
                return;
            if (_itemPool.GetUnItem(0).Data == null)
                return;
            UICtrlItemUserInfo unItem = _itemPool.GetUnItem(_itemPool.Count - 1);
            UICtrlItemUserInfo firstItem = _itemPool.GetUnItem(0);//前面第一个
            // Row 0 already shows the first entry, so there is nothing above it to show.
            if (itemlist.IndexOf(firstItem.Data) == 0)
            {
                upState = false;
                return;
            }
            _itemPool.Remove(unItem);
            _itemPool.Insert(0, unItem);
            // The bottom row leaves the bottom, so the layout cursor moves up by one row height.
            pos += Vector3.up * unItem.Height;
            try
            {
                // If the first row's data is not in itemlist, IndexOf gives -1, the index -2
                // throws, and the method returns. By then the row has already been moved in the
                // pool and pos has been changed.
                unItem.Data = itemlist[itemlist.IndexOf(firstItem.Data) - 1];//要放置的item
            }
            catch
            {
                return;
            }
            unItem.UITrans.localPosition = new Vector3(0, firstItem.UITrans.localPosition.y + unItem.Height);
            // Clearing this flag makes the scroll view work out its content bounds again after a
            // row moves.
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
        }
        void MoveDown()
        {
            if (downState)
                return;
            if (itemlist.Count == 0)
                return;
            downState = true;
            UICtrlItemUserInfo unItem = _itemPool.GetUnItem(0);//最上面的一个
            UICtrlItemUserInfo firstItem = _itemPool.GetUnItem(_itemPool.Count - 1);//记录最后一个
            // The last row is empty or already shows the final entry. If the server reports more
            // data, downState is cleared so a later frame can try again. Otherwise downState stays
            // set, which blocks MoveDown until RefreshPanel or OnUpdateList clears it.
            if (firstItem.Data == null || itemlist.IndexOf(firstItem.Data) == itemlist.Count - 1)
            {
                UserInfo user = AppManager.Instance.OtherUserData.GetOtherUserData(userId);
                if (user == null)
                    return;
                bool more_whether = type == EAttentionPanelType.Attention ? user.attentionHasMore : user.fansHasMore;
                if (more_whether)
                {
                    downState = false;
                    return;
                }
                return;
            }

            _itemPool.Remove(unItem);
            _itemPool.Add(unItem);
            // The recycled row shows the entry after the last row's entry and goes at the layout
            // cursor.
            unItem.Data = itemlist[itemlist.IndexOf(firstItem.Data) + 1];
            unItem.UITrans.localPosition = pos;
            pos += Vector3.down * unItem.Height;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
        }
        public void RefurbishPos()
        {
            // Blocks recycling in both directions and clears each row's Data, so the next
            // OnUpdateList lays the rows out again from pos zero.
            IsUnUp = true;
            IsUnDown = true;
            pos = new Vector3();
            if (_itemPool.Count > 0)
            {
                _itemPool.GetItem(0).UITrans.localPosition = pos;
            }
            // When the panel is reopened by return, the scroll position is left alone so that
            // RefreshPanel can restore the saved one.
            if (!UserManager.Instance.OpenByReturn)
            {
                _cachedView.ScrollView.ResetPosition();
            }
            for (int i = 0; i < _itemPool.Count; i++)//不放回池中
            {
                UICtrlItemUserInfo item = _itemPool.GetItem(i);
                item.Data = null;
            }
            _itemPool.SetActive(false);
        }
        public override void RefreshPanel()
        {
            base.RefreshPanel();
            pos = new Vector3();
            upState = false;
            downState = false;
            //服务器刷新
            if (!UserManager.Instance.OpenByReturn)
            {
                // Shows the cached list at once; the newest-list request then raises an update
                // event, and OnUpdateList runs again with the server's data.
                OnUpdateList();
                if (type == EAttentionPanelType.Attention)
                {
                    AppManager.Instance.OtherUserData.SendGetNewestGuanzhuList(userId);
                }
                else if (type == EAttentionPanelType.Fans)
                {
                    AppManager.Instance.OtherUserData.SendGetNewestFansList(userId);
                }
                _cachedView.TitleLabel.text = type == EAttentionPanelType.Attention ? "关注" : "粉丝";
                _cachedView.ScrollView.ResetPosition();
                // The next OnUpdateList closes this loading tip, because IsJiaZai has been cleared
                // by then.
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            }
            else//返回
            {
                if (ReturnPos.Count > 0)
                {
                    // Restores the list and scroll offset saved before the panel was left.
                    // OnUpdateList keeps this popped list because OpenByReturn is set and the list
                    // is not empty.
                    itemlist = CachUserInfo.Pop();
                    OnUpdateList();
                    Vector3 retPos = ReturnPos.Pop();
                    _cachedView.ScrollView.transform.localPosition = retPos;
                    // The clip offset is the negative of the y position, so the clipped area stays
                    // lined up with the moved content.
                    _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, -retPos.y);
                    _cachedView.TitleLabel.text = type == EAttentionPanelType.Attention ? "关注" : "粉丝";
                }
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
                return false;
            // Connects pull-to-refresh and pull-for-more gestures on the scroll view to this
            // controller.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;

            OnUpdateList();
            _cachedView.uictrl = this;
            return true;
        }
        public void CloseUserAttentionList()
        {
            if (_isOpen)
            {
                GUIFrontUIManager.Instance.CloseUI(this, false);
            }
        }
        private void OnUpdateList()
        {
            if (!_isInit)
            {
                return;
            }
            if (!IsJiaZai)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            }
            IsJiaZai = false;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            UserInfo user = AppManager.Instance.OtherUserData.GetOtherUserData(userId);
            _itemPool.SetActive(false);
            _getMoreItemPool.SetActive(false);
            if (user != null)
            {
                // On a fresh open, or when no list was restored, the user's cached attention or
                // fans list is used according to type.
                if (!UserManager.Instance.OpenByReturn || itemlist.Count == 0)
                {
                    itemlist = type == EAttentionPanelType.Attention ? user.attentionList : user.fensiList;

                }
                _cachedView.AttentionNumLabel.text = type == EAttentionPanelType.Attention ? "共关注" + user.attentionNum.ToString() + "人" : "共有" + user.fansNum.ToString() + "粉丝";
                int index = 0;
                _itemPool.SetActive(false);
                // Keeps the current window: index is set to where row 0's entry, matched by
                // attentionid, sits in the new list. For example, if row 0 shows entry 5, rows are
                // filled from entry 5 onward.
                if (_itemPool.Count > 0 && _itemPool.GetUnItem(0).Data != null)//数据池里有值
                {
                    foreach (UserInfo info in itemlist)
                    {
                        if (info.attentionid == _itemPool.GetItem(0).Data.attentionid)
                        {
                            index = itemlist.IndexOf(info);
                            break;
                        }
                    }
                }
                // After a pull-to-refresh or a reset, IsUnUp is set and the list is laid out again
                // from the first entry at pos zero.
                if (IsUnUp)
                {
                    index = 0;
                    pos = new Vector3();

                }
                // Fills at most 20 rows. For example, with 12 pooled rows and index 5, rows 0 to
                // 11 get entries 5 to 16 and rows 12 to 19 are created for entries 17 to 24,
                // stopping sooner if the list ends.
                for (int i = 0; (index < itemlist.Count && i < 20); i++, index++)
                {
                    if (i < _itemPool.Count)
                    {
                        UICtrlItemUserInfo unItem = new UICtrlItemUserInfo();
                        // Because index was reset to 0 in this case, i and index are equal, so
                        // itemlist[i] is the entry for this row.
                        if (IsUnUp)
                        {
                            unItem = _itemPool.GetItem(i);
                            unItem.Data = itemlist[i];

                            unItem.UITrans.localPosition = pos;
                            pos += Vector3.down * unItem.Height;
                        }
                        else
                        {
                            unItem = _itemPool.GetItem(i);
                            // A row cleared by RefurbishPos is placed again at the cursor. A row
                            // that still holds data keeps its position and only gets the new
                            // entry.
                            if (unItem.Data == null)//下次往下滑动搬移的
                            {
                                unItem.Data = itemlist[index];
                                unItem.UITrans.localPosition = pos;
                                pos += Vector3.down * unItem.Height;
                            }
                            else
                            {
                                unItem.Data = itemlist[index];
                            }
                            unItem.Visible = true;
                        }
                    }
                    else
                    {
                        // The pool is smaller than needed, so a new row is created at the cursor
                        // under ItemRoot and added to the pool.
                        UICtrlItemUserInfo unItem = new UICtrlItemUserInfo();
                        unItem.Init(_cachedView.ItemRoot, pos);
                        UserInfo info = itemlist[index];
                        unItem.Data = info;
                        pos += Vector3.down * unItem.Height;
                        _itemPool.Add(unItem);
                    }
                }
                // The rebuild is done, so recycling in both directions is allowed again.
                IsUnUp = false;
                IsUnDown = false;
                downState = false;
                UpdateHasMore();
            }
            else
            {
                _cachedView.AttentionNumLabel.text = string.Empty;
            }
        }
        void LimitScrollow()//设置不能滚动
        {
            // Ten entries or fewer disables scrolling and hides the first child of this UI's
            // transform; more than ten turns scrolling and the drag-to-refresh object back on.
            if (itemlist.Count <= 10)//10条数据的时候不能滚动
            {
                _cachedView.ScrollView.enabled = false;
                UITrans.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                _cachedView.ScrollView.enabled = true;
            }
            if (itemlist.Count > 10)
            {
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);

            }
            else
            {
                _getMoreItemPool.SetActive(false);
            }
        }
        public void OnMoreHandler()
        {
            // IsUnDown blocks downward recycling while more entries load. Clearing IsUnUp makes
            // the update that follows keep the current window of rows.
            IsUnDown = true;
            IsUnUp = false;
            if (type == EAttentionPanelType.Attention)
            {
                // StopGetMoreLoad runs when the reply arrives; it ends the get-more animation and
                // checks again whether more data can be loaded.
                AppManager.Instance.OtherUserData.SendGetMoreGuanzhuList(userId, StopGetMoreLoad);
                _cachedView.ScrollView.DragToRefresh.DragToGetMore();
            }
            else if (type == EAttentionPanelType.Fans)
            {
                AppManager.Instance.OtherUserData.SendGetMoreFensiList(userId, StopGetMoreLoad);
                _cachedView.ScrollView.DragToRefresh.DragToGetMore();
            }
        }
        private void UpdateHasMore()
        {
            UserInfo user = AppManager.Instance.OtherUserData.GetOtherUserData(userId);
            if (user != null)
            {
                // Pulling for more is allowed only while the server reports more entries for the
                // chosen list. Otherwise the drag control is told there is nothing more to get.
                bool more_whether = type == EAttentionPanelType.Attention ? user.attentionHasMore : user.fansHasMore;
                if (more_whether)
                {
                    _cachedView.ScrollView.CanDragToGetMore = true;
                }
                else
                {
                    _cachedView.ScrollView.CanDragToGetMore = false;
                    _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
                }
            }
        }
        public void DragRefresh()
        {
            // Makes the update event that follows the newest-list reply rebuild the rows from the
            // top.
            IsUnUp = true;

            if (type == EAttentionPanelType.Attention)
            {
                AppManager.Instance.OtherUserData.SendGetNewestGuanzhuList(userId, StopRefreshLoad);
                _cachedView.ScrollView.DragToRefresh.DragToRefresh("_attentionlist");
            }
            else if (type == EAttentionPanelType.Fans)
            {
                AppManager.Instance.OtherUserData.SendGetNewestFansList(userId, StopRefreshLoad);
                _cachedView.ScrollView.DragToRefresh.DragToRefresh("_fensilist");
            }
        }
        public void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        /// <summary>
        /// Both list events rebuild the rows the same way; OnUpdateList uses type to choose which
        /// of the user's lists to show.
        /// </summary>
        private void OnUpdateFanListInfo()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateList();
        }
        private void OnUpdateAttentionListInfo()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateList();
        }
        #region Event
        public override void OnReturnEvent()
        {
            base.OnReturnEvent();
        }
        /// <summary>
        /// The Android back key is handled like a left swipe, which closes the list through
        /// OnReturnEvent only while the panel is open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnEvent();
            }
        }
        #endregion
        public void Clear()
        {
            // Only hides the rows; their Data and positions stay as they were, unlike
            // RefurbishPos.
            _itemPool.SetActive(false);
        }
    }
}
