/*
 * Shows the comments of one content item under a parent UIScrollView: hot comments with their
 * replies first, then the CommentParent heading, then the ordinary comments. OnUpdateComment
 * rebuilds that layout from AppManager's CommentData for a type and id, and Update recycles
 * ordinary comment items, moving the top item to the bottom with the next comment or the bottom
 * item to the top with the previous one. The scroll view's refresh and get-more actions send
 * requests of 10 comments, whose callbacks report back to it. Flags shared by these paths stop a
 * pending request or a busy recycle from repeating.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace E
{
    public class UICtrlComment : MonoBehaviour
    {
        /// <summary>
        /// Position where the next ordinary comment goes when appended at the bottom; each
        /// placement moves it down by that item's height, and MoveUp moves it up when the bottom
        /// item is taken away.
        /// </summary>
        public Vector3 commentPos;
        public GameObject QuickCommentButton;
        public UILabel PingLunLabel;
        /// <summary>
        /// Ordinary comment items in on-screen order; MoveUp and MoveDown reorder the entries so
        /// index 0 stays the topmost and the last index the bottom-most.
        /// </summary>
        public UIItemPool<UICtrlItemComment> _itemCommentsPool = new UIItemPool<UICtrlItemComment>();
        public UIItemPool<UICtrlItemComment> _itemHotCommentsPool = new UIItemPool<UICtrlItemComment>(); 
        /// <summary>
        /// Items for the replies under hot comments, indexed by one running count across all hot
        /// comments.
        /// </summary>
        public UIItemPool<UICtrlItemComment> _itemHotSubCommentsPool = new UIItemPool<UICtrlItemComment>();
        public UIItemPool<UICtrlItemMoreInformation> _getMoreItemPool = new UIItemPool<UICtrlItemMoreInformation>();
        /// <summary>
        /// Comments in the ordinary list; recycled items find their neighbours by looking up their
        /// own Data here with IndexOf.
        /// </summary>
        public List<EComment> commentList = new List<EComment>();
        public List<EComment> hotCommentList = new List<EComment>();
        public Transform CommentParent;
        EContentType _type;
        int _id;
        public GameObject BG;
        public UISprite line;
        Transform _commentParent;
        [HideInInspector]
        public bool MoveScrollView = false;
        /// <summary>
        /// Set in Start, so with several instances Instance returns the last one started.
        /// </summary>
        private static UICtrlComment _instance;
        public static UICtrlComment Instance
        {
            get { return _instance; }
        }
        UIScrollView parentScroll;
        void Start()
        {
            _instance = this;
            // Pull-to-refresh and pull-to-get-more are wired only when a parent UIScrollView is
            // found.
            parentScroll = this.transform.GetComponentInParent<UIScrollView>();
            if (parentScroll != null)
            {
                parentScroll.RefreshAction = DragRefresh;
                parentScroll.GetMoreAction = OnCommentMoreClickHandler;
            }
            // Requests the newest comments once at start, then reports a finished refresh to the
            // scroll view.
            DragRefresh();
            StopRefreshLoad();
        }

        /// <summary>
        /// IsUnDown is true while a get-more request is pending and stops OnMoveUpdate from calling
        /// MoveDown; IsUnUp is set by DragRefresh, blocks MoveUp and makes OnUpdateComment restart
        /// from the first comment. upState and downState keep MoveUp and MoveDown from running
        /// again while busy.
        /// </summary>
        public bool IsUnDown = false;
        public bool IsUnUp = false;
        bool upState = false;
        bool downState = false;
        public void Update()
        {
            //评论界面是否显示
            if (!transform.parent.gameObject.activeSelf)
                return;
            OnMoveUpdate();
        }

        public void OnMoveUpdate()
        {
            // The checks below read items 0 and 1, and with fewer than three items there is
            // nothing to recycle.
            if (_itemCommentsPool.Count < 3)
            {
                return;
            }

            // Item position plus the parent's offset gives where the item sits now; e.g. a parent
            // at y 1200 with the first item at -150 gives 1050, above 1000, so the top item is
            // recycled to the bottom.
            float _y = this.transform.parent.localPosition.y + _itemCommentsPool.GetUnItem(0).UITrans.localPosition.y;
            if (_y > 1000)
            {
                if (IsUnDown)
                {
                    return;
                }
                MoveDown();
            }

            _y = this.transform.parent.localPosition.y + _itemCommentsPool.GetUnItem(1).UITrans.localPosition.y;
            // Once the second item has come down below 200, an earlier comment is brought back
            // above; after a refresh this is skipped unless InformationManager reports
            // OpenByReturn.
            if (_y < 200)
            {
                if (IsUnUp && !InformationManager.Instance.OpenByReturn)
                {
                    return;
                }
                MoveUp();
            }
        }

        /// <summary>
        /// Takes the bottom item, puts it first in the pool and fills it with the comment just
        /// before the current top item's; stops early when the top item already shows the first
        /// comment.
        /// </summary>
        void MoveUp()
        {
            if (upState) { return; }
            if (commentList.Count == 0)
                return;
            if (_itemCommentsPool.GetUnItem(0).Data == null)
            { return; }
            upState = true;
            UICtrlItemComment moveItem = _itemCommentsPool.GetUnItem(_itemCommentsPool.Count - 1);
            UICtrlItemComment nextItem = _itemCommentsPool.GetUnItem(0);
            if (commentList.IndexOf(nextItem.Data) == 0)
            {
                upState = false;
                return;
            }
            _itemCommentsPool.Remove(moveItem);
            _itemCommentsPool.Insert(0, moveItem);
            // The bottom slot is vacated, so the append position moves up by the height this item
            // had there, read before its Data changes.
            commentPos += Vector3.up * moveItem.Height;
            // If the top item's Data is not in commentList, IndexOf returns -1 and index -2
            // throws; the catch clears upState and stops.
            try
            {
                moveItem.isTheFirst = commentList.IndexOf(nextItem.Data) - 1 == 0 ? true : false;
                moveItem.Data = commentList[commentList.IndexOf(nextItem.Data) - 1];
            }
            catch
            {
                upState = false;
                return;
            }
            // Placed directly above the current top item, offset by its own height.
            moveItem.UITrans.localPosition = new Vector3(0, nextItem.UITrans.localPosition.y + moveItem.Height);
            moveItem.UITrans.gameObject.SetActive(true);
            upState = false;
            downState = false;
        }

        /// <summary>
        /// Mirrors MoveUp: takes the top item, appends it to the pool and fills it with the comment
        /// after the current bottom item's, placing it at commentPos.
        /// </summary>
        void MoveDown()
        {
            if (downState)
            {
                return;
            }
            if (commentList.Count == 0)
                return;
            downState = true;
            UICtrlItemComment moveItem = _itemCommentsPool.GetUnItem(0);
            UICtrlItemComment nextItem = _itemCommentsPool.GetUnItem(_itemCommentsPool.Count - 1);
            // At the end of the loaded comments, or with more items than comments, asks
            // CommentData whether more exist. If so downState is cleared; otherwise downState
            // stays set and MoveDown returns at once until StopGetMoreLoad clears it.
            if (nextItem.Data == null || commentList.IndexOf(nextItem.Data) == commentList.Count - 1 || _itemCommentsPool.Count > commentList.Count)
            {
                if (AppManager.Instance.CommentData.GetMoreComment(_type, _id))
                {
                    downState = false;
                    return;
                }
            }
            else
            {
                _itemCommentsPool.Remove(moveItem);
                _itemCommentsPool.Add(moveItem);
                try
                {
                    // An out-of-range lookup returns here without clearing downState, which
                    // likewise blocks MoveDown until StopGetMoreLoad.
                    moveItem.Data = commentList[commentList.IndexOf(nextItem.Data) + 1];
                }
                catch
                {
                    return;
                }
                moveItem.UITrans.localPosition = commentPos;
                commentPos += Vector3.down * moveItem.Height;
                downState = false;
                // A downward recycle lifts the post-refresh block on MoveUp.
                IsUnUp = false;

            }
        }

        /// <summary>
        /// Sums the visible ordinary and hot comment items; reply items under hot comments are left
        /// out here, unlike HotCommentHight.
        /// </summary>
        public float Height
        {
            get
            {

                float total = 0;
                for (int i = 0; i < _itemCommentsPool.Count; i++)
                {
                    UICtrlItemComment item = _itemCommentsPool.GetUnItem(i);
                    if (item != null && item.UITrans.gameObject.activeSelf)
                    {
                        total += item.Height;
                    }
                }

                for (int i = 0; i < _itemHotCommentsPool.Count; i++)
                {
                    UICtrlItemComment item = _itemHotCommentsPool.GetUnItem(i);
                    if (item != null && item.UITrans.gameObject.activeSelf)
                    {
                        total += item.Height;
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Height of the visible hot comments plus their reply items.
        /// </summary>
        public float HotCommentHight
        {
            get
            {
                float total = 0;
                for (int i = 0; i < _itemHotCommentsPool.Count; i++)
                {
                    UICtrlItemComment item = _itemHotCommentsPool.GetUnItem(i);
                    if (item != null && item.UITrans.gameObject.activeSelf)
                    {
                        total += item.Height;
                    }
                }

                for (int i = 0; i < _itemHotSubCommentsPool.Count; i++)
                {
                    UICtrlItemComment item = _itemHotSubCommentsPool.GetUnItem(i);
                    if (item != null && item.UITrans.gameObject.activeSelf)
                    {
                        total += item.Height;
                    }
                }
                return total;
            }
        }

        //更新 评论数据时 进行
        public void OnUpdateComment(EContentType type, int id)
        {
            // Hides the pull-to-refresh indicator while rebuilding; it is shown again at the end
            // only when there are ordinary comments.
            if (parentScroll != null)
                parentScroll.DragToRefresh.gameObject.SetActive(false);
            _type = type;
            _id = id;
            commentList = AppManager.Instance.CommentData.GetGradeCommentList(type, id);
            hotCommentList = AppManager.Instance.CommentData.GetWonderfulCommentList(type, id);
            Vector3 nextPos = Vector3.zero;
            int subNum = 0;

            _itemCommentsPool.SetActive(false);
            _itemHotCommentsPool.SetActive(false);
            _itemHotSubCommentsPool.SetActive(false);
            // With hot comments the heading object and background show; with only ordinary
            // comments both are hidden. With neither, the empty state is set further down.
            if (hotCommentList.Count > 0)
            {
                PingLunLabel.text = "精彩评论";
                QuickCommentButton.SetActive(false);
                CommentParent.gameObject.SetActive(true);
                BG.SetActive(true);
                line.width = 720;
            }

            if (hotCommentList.Count == 0 && commentList.Count > 0)
            {
                PingLunLabel.text = "最新评论";
                nextPos = Vector3.zero;
                CommentParent.gameObject.SetActive(false);
                QuickCommentButton.SetActive(false);
                BG.SetActive(false);
                line.width = 720;
            }

            // Lays out each hot comment and then its SubHotCommentsList replies directly below it,
            // each moving nextPos down by its own height. Example: hot comments of height 100 and
            // 120, the first with one reply of 50, sit at 0 and -150 with the reply at -100,
            // leaving nextPos at -270.
            for (int i = 0; i < hotCommentList.Count; i++)
            {
                UICtrlItemComment item = _itemHotCommentsPool.GetItem(i, this.transform, nextPos);
                if (i < hotCommentList.Count)
                {
                    item.Data = hotCommentList[i];
                    item.isTheFirst = i == 0;

                }
                nextPos += Vector3.down * item.Height;
                EComment itemData = hotCommentList[i];
                List<EComment> subitemlist = itemData.SubHotCommentsList;
                for (int j = 0; j < subitemlist.Count; j++)
                {
                    itemData = subitemlist[j];
                    UICtrlItemComment item1 = _itemHotSubCommentsPool.GetItem(subNum, this.transform, nextPos);
                    subNum++;
                    item1.Data = itemData;
                    nextPos += Vector3.down * item1.Height;
                    if (j == subitemlist.Count)
                    {
                        nextPos += Vector3.down * 20;
                    }
                }
            }
            // The heading sits 80 below the last hot block; with the example above it lands at
            // -350.
            CommentParent.localPosition = nextPos + Vector3.down * 80;

            // To keep the reader's place across rebuilds, the comment shown by the current top
            // item is found in the new list by matching both id and gradeId, and filling starts
            // from there.
            int firstItemIndex = 0;
            if (_itemCommentsPool.Count > 0)
                commentPos = _itemCommentsPool.GetItem(0).UITrans.localPosition;
            _itemCommentsPool.SetActive(false);
            if (_itemCommentsPool.Count > 0 && _itemCommentsPool.GetUnItem(0).Data != null)
            {
                foreach (var comment in commentList)
                {
                    if (comment.id == _itemCommentsPool.GetUnItem(0).Data.id
                        && comment.gradeId == _itemCommentsPool.GetUnItem(0).Data.gradeId)
                    {
                        firstItemIndex = commentList.IndexOf(comment);
                        break;
                    }
                }
            }

            // After a pull-to-refresh, start again from the first comment unless OpenByReturn is
            // set.
            if (IsUnUp && !InformationManager.Instance.OpenByReturn)
            {
                firstItemIndex = 0;
            }
            // Starting from the first comment, the list begins 10 below the heading.
            if (firstItemIndex == 0)
                commentPos = new Vector3(0, CommentParent.transform.localPosition.y - 10, 0);

            // Fills at most 30 items per rebuild, reusing pooled items first and creating new ones
            // once the pool runs out; each placement advances commentPos by the item's height.
            for (int i = 0; firstItemIndex < commentList.Count && i < 30; i++, firstItemIndex++)
            {
                if (i < _itemCommentsPool.Count)
                {
                    UICtrlItemComment item;
                    if (IsUnUp && !InformationManager.Instance.OpenByReturn)
                    {

                        item = _itemCommentsPool.GetItem(i);
                        item.isTheFirst = i == 0 ? true : false;
                        item.Data = commentList[i];
                        item.UITrans.localPosition = commentPos;
                        commentPos += Vector3.down * item.Height;
                    }
                    else
                    {
                        item = _itemCommentsPool.GetItem(i);
                        if (item.Data == null)
                        {
                            item.isTheFirst = firstItemIndex == 0 ? true : false;
                            item.Data = commentList[firstItemIndex];
                            item.UITrans.localPosition = commentPos;
                            commentPos += Vector3.down * item.Height;
                        }
                        else
                        {
                            item.isTheFirst = firstItemIndex == 0 ? true : false;
                            item.Data = commentList[firstItemIndex];
                            item.UITrans.localPosition = commentPos;
                            commentPos += Vector3.down * item.Height;
                        }

                        item.Visible = true;
                    }
                }
                else
                {
                    UICtrlItemComment item = new UICtrlItemComment();
                    item.Init(transform, commentPos);
                    item.isTheFirst = firstItemIndex == 0 ? true : false;
                    EComment itemData = commentList[firstItemIndex];
                    item.Data = itemData;
                    commentPos += Vector3.down * item.Height;
                    _itemCommentsPool.Add(item);
                }
            }

            // Both blocks are lifted once the list is rebuilt.
            IsUnUp = false;
            IsUnDown = false;
            if (commentList.Count > 0)
            {
                if (Height <= 845)
                {
                    MoveScrollView = false;
                }
                else
                {
                    MoveScrollView = true;
                }
                if (parentScroll != null)
                    parentScroll.DragToRefresh.gameObject.SetActive(true);
            }
            else
            {
                // With no ordinary comments, hides the heading and get-more items and shows the
                // quick-comment button with its prompt, even when hot comments are present.
                MoveScrollView = false;
                _getMoreItemPool.SetActive(false);
                CommentParent.gameObject.SetActive(false);
                QuickCommentButton.SetActive(true);
                PingLunLabel.text = "我来说两句";
            }
            UpdateHasMore();
            // Get-more and refresh are re-enabled on the scroll view after each rebuild.
            if (parentScroll != null)
            {
                parentScroll.UpdatePosition();
                parentScroll.isCanGetMore = true;
                parentScroll.isCanRefresh = true;
            }
        }

        /// <summary>
        /// Asks CommentData whether more comments exist for the current type and id; when not,
        /// dragging to get more is disabled and the scroll view shows its no-more state.
        /// </summary>
        void UpdateHasMore()
        {
            if (parentScroll != null)
            {
                bool hasMore = AppManager.Instance.CommentData.GetMoreComment(_type, _id);
                if (hasMore)
                {
                    parentScroll.CanDragToGetMore = true;
                }
                else
                {
                    parentScroll.CanDragToGetMore = false;
                    parentScroll.DragToRefresh.NoMoreToGet();
                }
            }
        }

         /// <summary>
         /// 重置评论的位置
         /// </summary>
        public void ResetPosition()
        {
            if (parentScroll != null)
            {
                parentScroll.ResetPosition();
            }
        }

        /// <summary>
        /// Called by the scroll view's get-more action: blocks MoveDown while the request is
        /// pending, records the top item's position and requests 10 more comments with
        /// StopGetMoreLoad as completion.
        /// </summary>
        void OnCommentMoreClickHandler()
        {
            IsUnDown = true;
            IsUnUp = false;
            UpdateItemPool();

            // Relies on a parent UIScrollView; this handler is only wired in Start when one was
            // found.
            parentScroll = transform.GetComponentInParent<UIScrollView>();

            AppManager.Instance.CommentData.SendGetCommentList(_type, _id, 10, StopGetMoreLoad);


            parentScroll.DragToRefresh.DragToGetMore();
        }

        /// <summary>
        /// Copies the top item's position into commentPos; skipped while the parent object is
        /// inactive.
        /// </summary>
        public void UpdateItemPool()
        {
            if (!transform.parent.gameObject.activeSelf)
                return;
            if (_itemCommentsPool.Count > 0)
                commentPos = _itemCommentsPool.GetUnItem(0).UITrans.localPosition;
        }

        /// <summary>
        /// Sets IsUnUp so the next OnUpdateComment starts from the first comment, then requests the
        /// 10 newest comments with StopRefreshLoad as completion; does nothing without a parent
        /// scroll view.
        /// </summary>
        public void DragRefresh()
        {
            if (parentScroll == null)
                return;
            IsUnUp = true;
            parentScroll = transform.GetComponentInParent<UIScrollView>();
            AppManager.Instance.CommentData.SendGetNewCommentList(_type, _id, 10, StopRefreshLoad);

            parentScroll.DragToRefresh.DragToRefresh("_dragGetCommentList");
        }

        void StopRefreshLoad()
        {
            parentScroll = transform.GetComponentInParent<UIScrollView>();
            if (parentScroll != null)
            {
                parentScroll.CallBackAfterRecvRefreshData();
            }
        }

        /// <summary>
        /// Completion of a get-more request: clears downState so MoveDown can run again, reports to
        /// the scroll view and refreshes the has-more state.
        /// </summary>
        void StopGetMoreLoad()
        {
            downState = false;
            parentScroll = transform.GetComponentInParent<UIScrollView>();
            if (parentScroll != null)
            {
                parentScroll.CallBackAfterRecvGetMoreData();
            }
            UpdateHasMore();
        }

        /// <summary>
        /// Hiding also hides the ordinary and get-more items; the hot comment pools keep their
        /// state.
        /// </summary>
        public void ShowOrHide(bool flag)
        {
            if (flag)
            {
                gameObject.SetActive(true);
            }
            else
            {
                _itemCommentsPool.SetActive(false);
                _getMoreItemPool.SetActive(false);
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Resets to the empty state: all comment items and the heading hidden, quick-comment
        /// button shown.
        /// </summary>
        public void Clear()
        {
            _itemCommentsPool.SetActive(false);
            _itemHotCommentsPool.SetActive(false);
            _itemHotSubCommentsPool.SetActive(false);
            CommentParent.gameObject.SetActive(false);
            QuickCommentButton.SetActive(true);
            PingLunLabel.text = "我来说两句";
        }
    }
} //end namespace E
