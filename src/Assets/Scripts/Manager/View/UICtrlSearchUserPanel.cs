/*
 * Shows user search results as a scrolling list that reuses a small pool of row views rather than
 * one view per result. Opening the panel sends a search request for the search panel's text, and
 * UpdateItem copies up to 20 entries from SearchData.SearchUser into pooled rows spaced 112 units
 * apart. Each frame OnMoveUpdate checks row positions and moves the top row to the bottom
 * (MoveDown) or the bottom row to the top (MoveUp), changing only its data and position. Dragging
 * past the end asks for the next page, and StopGetMoreLoad, the request callback, either allows
 * requests again or restarts the search if the text changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlSearchUserPanel : UICtrlViewRelateBase<UIViewSearchUserPanel>
    {
        /// <summary>
        /// Local reference to the result list; UpdateItem replaces it with SearchData.SearchUser
        /// each time it runs.
        /// </summary>
        public List<UserInfo> itemlist = new List<UserInfo>();

        /// <summary>
        /// Pooled row views, ordered top to bottom; MoveUp and MoveDown reorder this pool so index
        /// 0 stays the topmost row.
        /// </summary>
        private UIItemPool<UICtrlUserInfoItem> userItemPool = new UIItemPool<UICtrlUserInfoItem>();

        /// <summary>
        /// Local position where the next row appended at the bottom goes; it drops by 112 per row
        /// placed and rises by 112 when MoveUp takes the bottom row away.
        /// </summary>
        private Vector3 pos = Vector3.zero;

        /// <summary>
        /// Zero-based page index for the next request; SendGetUserRequest raises it and Reset sets
        /// it back to 0.
        /// </summary>
        int page;
        /// <summary>
        /// Set to false while a request is pending, so a second request cannot start until
        /// StopGetMoreLoad sets it back.
        /// </summary>
        private bool canRequest = true;

        /// <summary>
        /// Set by OnSearchUserMoreHandler and cleared at the end of UpdateItem; while it is set,
        /// OnMoveUpdate does nothing once the top row passes its threshold.
        /// </summary>
        private bool IsUnDown = false;
        private bool IsUnUp = false;

        /// <summary>
        /// Guard flags for the duration of MoveUp and MoveDown.
        /// </summary>
        bool upState = false;
        bool downState = false;

        public override void Awake ()
        {
            base.Awake ();
            // UpdateItem rebuilds the rows whenever the OnUpdateSearchMoreUser event is raised.
            AddListener("OnUpdateSearchMoreUser",UpdateItem);
        }

        public override bool Open(object value,bool ignoreAnim)
        {
            if (!base.Open(value,ignoreAnim))
                return false;

            // The request comes before the scroll reset, and pos is set to zero afterward, so rows
            // filled from the reply start at the top.
            SendGetUserRequest();
            if (userItemPool.Count > 0)
            {
                userItemPool.GetUnItem(0).UITrans.localPosition = Vector3.zero;
            }

            _cachedView.ScrollView.ResetPosition();
            _cachedView.ScrollView.transform.localPosition = new Vector3(0f,0f,0f);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0f,-63f);
            pos = Vector3.zero;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            // Reset runs before the base close, so the page counter and stored results are empty
            // for the next Open.
            Reset();
            return base.Close(ignoreAnim);
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;

            _cachedView.uictrl = this;
            // Routes the scroll view's drag-to-load-more gesture to OnSearchUserMoreHandler.
            _cachedView.ScrollView.GetMoreAction = OnSearchUserMoreHandler;

            return true;
        }

        public override void Update()
        {
            base.Update ();
            if (!_isInit)
                return;

            OnMoveUpdate();
        }

        public void OnMoveUpdate()
        {

            // Fewer than three rows means the list fits on screen, so no row is recycled.
            if(userItemPool.Count<3)
                return;

            //向下拖动至底端显示顶部动态
            float ypos1 = _cachedView.ScrollView.transform.localPosition.y + 
                userItemPool.GetUnItem(0).UITrans.localPosition.y;

            // Example: the top row is at y 0 and the scroll view has moved up to y 850, so 850 >
            // 800 and the top row is moved below the last row.
            if( ypos1> 800)
            {
                if(IsUnDown)
                    return;
                MoveDown();
            }
            //往上拖动至倒数第三排，加载新的动态
            float ypos3 = _cachedView.ScrollView.transform.localPosition.y + 
                userItemPool.GetUnItem(1).UITrans.localPosition.y + 300;
            // Triggers when the second row's offset plus 300 falls below 400; MoveUp then returns
            // early if the top row already shows the first result.
            if(ypos3 < 400)
            {
                if(IsUnUp)
                    return;
                MoveUp();
            }
        }

        //向上添加新的信息
        void MoveUp()
        {
            if(upState)
                return;

            if(itemlist.Count == 0 || userItemPool.GetUnItem(0).Data == null)
                return;

            upState = true;

            UICtrlUserInfoItem lastReply = userItemPool.GetUnItem(userItemPool.Count-1);
            UICtrlUserInfoItem firstReply = userItemPool.GetUnItem(0);

            // An index of 0 means the top row already shows the first result, and -1 means its
            // data is not in the current list; in both cases nothing is moved.
            if(itemlist.IndexOf(firstReply.Data) <= 0)
            {
                upState = false;
                return;
            }

            userItemPool.Remove(lastReply);
            userItemPool.Insert(0,lastReply);
            // The bottom slot is now free, so the next appended row goes 112 units higher.
            pos += Vector3.up*112;

            try{
                lastReply.Data = itemlist[itemlist.IndexOf(firstReply.Data)-1];
            }catch{
                return;
            }
            // The recycled row sits one step (112) above the previous top row and shows the entry
            // before it.
            lastReply.UITrans.localPosition = new Vector3(0,firstReply.UITrans.localPosition.y + 112,0);

            // Clears the cached-bounds flag so the scroll view recalculates its bounds with the
            // moved row.
            _cachedView.ScrollView.mCalculatedBounds = false;

            upState = false;
            downState = false;
        }

        //向下添加新的信息
        void MoveDown()
        {
            if(downState || itemlist.Count == 0)
                return;

            downState = true;
            UICtrlUserInfoItem firstReply = userItemPool.GetUnItem(0);
            UICtrlUserInfoItem lastReply = userItemPool.GetUnItem(userItemPool.Count-1);

            // Stops when the bottom row already shows the last loaded result or has no data; more
            // rows come only after a drag-to-load-more.
            if(lastReply.Data == null || itemlist.IndexOf(lastReply.Data) == itemlist.Count -1)
            {
                if(AppManager.Instance.SearchData.UserMore)
                {
                    downState = false;
                    return;
                }
                downState = false;
                return;
            }

            // Moves the top row to the end of the pool, keeping pool order matched to the
            // on-screen order.
            userItemPool.Remove(firstReply);
            userItemPool.Add(firstReply );
            try{
                firstReply.Data = itemlist[itemlist.IndexOf(lastReply.Data ) + 1];
            }catch{
                return;
            }
            firstReply.UITrans.localPosition = pos;
            pos += Vector3.down*112;

            _cachedView.ScrollView.mCalculatedBounds = false;

            downState = false;
        }

        void UpdateItem()
        {
            if(!_isInit||!_isOpen)
                return;
            userItemPool.SetActive(false);
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);

            itemlist = AppManager.Instance.SearchData.SearchUser;
            int i = 0;

            // Finds the current top row's user in the new list by userid, so refilling starts at
            // that entry instead of at the first result.
            if(userItemPool.Count > 0 && userItemPool.GetUnItem(0).Data != null)
            {
                foreach (var item in itemlist)
                {
                    if(item.userid == userItemPool.GetUnItem(0).Data.userid)
                    {
                        i = itemlist.IndexOf(item);
                        break;
                    }   
                }
            }

            if(IsUnUp)
            {
                i = 0;
                pos = Vector3.zero;
            }
            // At most 20 rows are filled per call, counting from index i.
            for (int d = 0; i < itemlist.Count && d < 20; d++, i++)
            {
                // Existing pool rows are reused by index; rows beyond the pool's size are created
                // and added in the else branch.
                if(d < userItemPool.Count )
                {
                    UICtrlUserInfoItem item = new UICtrlUserInfoItem();

                    if(IsUnUp)
                    {
                        item = userItemPool.GetItem(d);
                        item.Data = itemlist[d];
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down*112;
                    }
                    else
                    {
                        item = userItemPool.GetItem(d);
                        if(item.Data == null)
                        {
                            item.Data = itemlist[i];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down*112;
                        }
                        else
                        {
                            item.Data = itemlist[i];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down*112;
                        }
                        item.Visible = true;
                    }   

                }
                else
                {
                    UICtrlUserInfoItem item = new UICtrlUserInfoItem();
                    item.Init(_cachedView.itemRoot,pos);
                    var topic = itemlist[i];
                    item.Data = topic;

                    pos += Vector3.down*112;

                    userItemPool.Add(item);

                }
            }
            // Updates the drag-to-load-more state from SearchData.UserMore.
            UpdateHasMore();
            IsUnUp = false;
            IsUnDown = false;
        }

        void UpdateHasMore()
        {
            if(AppManager.Instance.SearchData.UserMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                // No more pages are available, so dragging for more is turned off and the no-more
                // state is shown.
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnSearchUserMoreHandler()
        {
            IsUnDown = true;
            if(userItemPool.Count > 0)
            {
                // Resets pos to the top row's position, so when the reply arrives UpdateItem lays
                // rows out again from the top.
                pos = userItemPool.GetItem(0).UITrans.localPosition ;
            }
            SendGetUserRequest();
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();

        }

        void SendGetUserRequest()
        {
            if (canRequest)
            {
                // An empty search text sends nothing, and canRequest stays true.
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty)
                    return;
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.User,StopGetMoreLoad);
                page++;
                canRequest = false;
            }
        }
        /// <summary>
        /// 重置搜索人相关条件
        /// </summary>
        void Reset()
        {
            // Only the page counter and results are cleared; pos and the row flags keep their
            // values.
            page = 0;
            //删除item。
            userItemPool.SetActive(false);
            AppManager.Instance.SearchData.ClearUserInfo();
        }
        /// <summary>
        /// 获取请求回来的数据，判断是否允许再发送空求请求。
        /// </summary>
        public void StopGetMoreLoad()
        {
            // If the text is unchanged, the reply belongs to the current search, so requests are
            // allowed again.
            if (UICtrlSearchPanel.Instance.SearchText == AppManager.Instance.SearchData.SearchedText)
            {
                canRequest = true;
            }
            else if (UICtrlSearchPanel.Instance.SearchText != AppManager.Instance.SearchData.SearchedText && _isOpen)
            {
                // The text changed while the request was pending: the results are cleared and page
                // 0 is requested for the new text, with canRequest still false until that reply
                // comes back.
                Reset();
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty)
                    return;
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.User, StopGetMoreLoad);
                page++;
            }
            else
            {
                canRequest = true;
            }
            // The scroll view is notified on every reply, whichever branch was taken.
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlSearchUserPanel>(false);
        }

        public override void AndroidReturnEvent()
        {
            // The Android back button acts the same as a left swipe and closes the panel only
            // while it is open.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
    }
}
