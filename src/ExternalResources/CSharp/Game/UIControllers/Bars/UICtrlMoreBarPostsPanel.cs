/*
 * Shows bar-post search results as a recycled scrolling list of fixed 95-unit rows, fetched page
 * by page for the search panel's current text. Opening resets the rows and sends a request; the
 * "OnUpdateSearchMoreBar" event then runs UpdateItem, which lays out up to 20 pooled rows from the
 * running position pos. Each frame OnMoveUpdate recycles rows between top and bottom through
 * MoveDown and MoveUp. canRequest lets only one search run at a time, and StopGetMoreLoad either
 * releases it or restarts the search from page 0 when the text changed meanwhile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlMoreBarPostsPanel : UICtrlViewRelateBase<UIViewMoreBarPostsPanel>
    {
        private UIItemPool<UICtrlItemBarPosts> _itemPool = new UIItemPool<UICtrlItemBarPosts>();
        private List<BarPostsInfo> itemList;
        private Vector3 pos = new Vector3();
        /// <summary>
        /// Next page to request: it starts at 0, rises after each send, and Reset returns it to 0.
        /// </summary>
        private int page = 0;
        /// <summary>
        /// These flags block recycling. RefurbishPos sets both and UpdateItem clears both;
        /// load-more also sets isUnDown while waiting.
        /// </summary>
        private bool isUnDown = false;
        private bool isUnUp = false;
        /// <summary>
        /// False while a search request is waiting for its reply.
        /// </summary>
        private bool canRequest = true;
        public override void Awake()
        {
            base.Awake();

            AddListener("OnUpdateSearchMoreBar", UpdateItem);

        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;
            _cachedView.ScrollView.ResetPosition();
            RefurbishPos();
            SendGetArticleRequest();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;

            // Clears the page counter and the stored results so reopening starts a fresh search.
            Reset();
            _cachedView.ScrollView.ResetPosition();
            RefurbishPos();
            return true;
        }

        public override bool Init()
        {
            if (!base.Init()) return false;
            _cachedView.uictrl = this;
            _cachedView.ScrollView.GetMoreAction = OnSearchArticleMoreHandler;
            return true;
        }

        public override void Update()
        {
            base.Update();

            if (_uiPanel == null || !_isOpen) return;

            OnMoveUpdate();
        }

        public void OnMoveUpdate()
        {
            // Recycling needs at least two rows.
            if (_itemPool.Count < 2) return;

            // Scroll offset plus the top row's y; past 200 the top row moves to the bottom. A
            // scroll of 260 with the top row at -40 gives 220, so MoveDown runs.
            float height = _cachedView.ScrollView.transform.localPosition.y + _itemPool.GetUnItem(0).UITrans.localPosition.y;
            if (height > 200)
            {
                if (isUnDown) return;
                MoveDown();
            }
            // When the second row's combined y drops below 0, the bottom row is brought to the
            // top.
            height = _cachedView.ScrollView.transform.localPosition.y + _itemPool.GetUnItem(1).UITrans.localPosition.y;
            if (height < 0)
            {
                if (isUnUp) return;
                MoveUp();
            }

        }

        private bool upState = false;
        private bool downState = false;
        private void MoveUp()
        {
            if (upState || itemList.Count == 0 || _itemPool.GetUnItem(0).Data == null) return;
            upState = true;

            UICtrlItemBarPosts temp = _itemPool.GetUnItem(_itemPool.Count - 1);
            UICtrlItemBarPosts source = _itemPool.GetUnItem(0);
            // Stops when the top row shows the first result, or a result that is no longer in the
            // list.
            if (itemList.IndexOf(source.Data) <= 0)
            {
                upState = false;
                return;
            }
            _itemPool.Remove(temp);
            _itemPool.Insert(0, temp);

            // The bottom row leaves, so the next-row position moves up one 95-unit row.
            pos += Vector3.up * (95);
            try
            {
                temp.Data = itemList[itemList.IndexOf(source.Data) - 1];
            }
            catch
            {
                return;
            }
            // The new top row sits one row above the old top row.
            temp.UITrans.localPosition = new Vector3(0, source.UITrans.localPosition.y + 95, 0);
            // Clearing this flag makes the scroll view work out its bounds again after a row
            // moves.
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
        }

        private void MoveDown()
        {
            if (downState || itemList.Count == 0) return;
            downState = true;

            UICtrlItemBarPosts source = _itemPool.GetUnItem(0);
            UICtrlItemBarPosts temp = _itemPool.GetUnItem(_itemPool.Count - 1);
            // At the end of the results the guard is released in both branches, so MoveDown tries
            // again on later frames.
            if (temp.Data == null || itemList.IndexOf(temp.Data) == itemList.Count - 1)
            {
                if (AppManager.Instance.SearchData.BarsMore)
                {
                    downState = false;
                    return;
                }
                downState = false;
                return;
            }
            _itemPool.Remove(source);
            _itemPool.Add(source);
            try
            {
                source.Data = itemList[itemList.IndexOf(temp.Data) + 1];
            }
            catch
            {
                return;
            }
            // The recycled row takes the slot at pos, and pos moves down one row.
            source.UITrans.localPosition = pos;
            pos += Vector3.down * 95;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
        }

        /// <summary>
        /// Blocks recycling both ways until the next UpdateItem, restarts pos at the origin and
        /// clears all row data.
        /// </summary>
        public void RefurbishPos()
        {
            isUnUp = true;
            isUnDown = true;
            pos = new Vector3(0, 0, 0);

            if (_itemPool.Count > 0)
            {
                _itemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _itemPool.Count; i++)
            {
                UICtrlItemBarPosts source = _itemPool.GetItem(i);
                source.Data = null;
            }
        }

        private void UpdateItem()
        {
            itemList = AppManager.Instance.SearchData.SearchBarPostsInfo;

            int index = 0;

            // Layout resumes from the top row's result, matched by barid; if none matches, index
            // stays 0.
            if (_itemPool.Count > 0 && _itemPool.GetUnItem(0).Data != null)
                foreach (BarPostsInfo item in itemList)
                {
                    if (item.barid == _itemPool.GetUnItem(0).Data.barid)
                    {
                        index = itemList.IndexOf(item);
                        break;
                    }
                }
            // After RefurbishPos, layout starts from the first result; any start at index 0 also
            // puts pos back at the origin.
            if (isUnUp)
            {
                index = 0;
            }
            if (index == 0)
            {
                pos = new Vector3(0, 0, 0);
            }
            // Places at most 20 rows: 33 results from index 0 lay out 20.
            for (int i = 0; index < itemList.Count && i < 20; i++, index++)
            {
                if (i < _itemPool.Count)
                {
                    UICtrlItemBarPosts itemStored = new UICtrlItemBarPosts();
                    if (isUnUp)
                    {
                        // Here index started at 0, so itemList[i] is the same entry as
                        // itemList[index].
                        itemStored = _itemPool.GetItem(i);
                        itemStored.Data = itemList[i];
                        itemStored.UITrans.localPosition = pos;
                        pos += Vector3.down * 95;
                    }
                    else
                    {
                        itemStored = _itemPool.GetUnItem(i);
                        if (itemStored.Data == null)
                        {
                            itemStored.Data = itemList[index];
                            itemStored.UITrans.localPosition = pos;
                            pos += Vector3.down * 95;
                        }
                        else
                        {
                            itemStored.Data = itemList[index];
                            itemStored.UITrans.localPosition = pos;
                            pos += Vector3.down * 95;
                        }
                        itemStored.Visible = true;
                    }
                }
                else
                {
                    // Past the pool's end, a new row is built at pos and added.
                    UICtrlItemBarPosts item = new UICtrlItemBarPosts();
                    item.Init(_cachedView.itemRoot, pos);
                    BarPostsInfo itemdata = itemList[index];
                    item.Data = itemdata;
                    pos += Vector3.down * 95;
                    _itemPool.Add(item);
                }
            }
            // Recycling is allowed again, and load-more follows whether SearchData reports more
            // results.
            isUnUp = false;
            isUnDown = false;
            if (AppManager.Instance.SearchData.BarsMore)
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
        /// Load-more blocks MoveDown during the request and restarts layout from the top row's
        /// position.
        /// </summary>
        public void OnSearchArticleMoreHandler()
        {
            isUnDown = true;
            if (_itemPool.Count > 0)
            {
                pos = _itemPool.GetUnItem(0).UITrans.localPosition;
            }
            SendGetArticleRequest();
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        /// <summary>
        /// Sends nothing while a request is waiting; empty search text also sends nothing and
        /// leaves canRequest true. The first send asks for page 0 and sets page to 1.
        /// </summary>
        private void SendGetArticleRequest()
        {
            if (canRequest)
            {
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty)
                {
                    return;
                }
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.BarPosts, StopGetMoreLoad);
                page++;
                canRequest = false;
            }
        }

        private void Reset()
        {
            page = 0;
            _itemPool.SetActive(false);
            AppManager.Instance.SearchData.ClearBarListInfo();
        }

        public void StopGetMoreLoad()
        {

            // Results for the current text allow the next request. If the text changed while the
            // panel is open, results are cleared and page 0 for the new text is sent at once,
            // keeping canRequest false until that reply.
            if (UICtrlSearchPanel.Instance.SearchText == AppManager.Instance.SearchData.SearchedText)
            {
                canRequest = true;
            }
            else if (UICtrlSearchPanel.Instance.SearchText != AppManager.Instance.SearchData.SearchedText && _isOpen)
            {
                Reset();
                // With empty new text no request is sent, and the return skips the scroll view
                // callback below.
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty)
                {
                    return;
                }
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.BarPosts, StopGetMoreLoad);
                page++;
            }
            else
            {
                canRequest = true;
            }
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlMoreBarPostsPanel>();
        }

        /// <summary>
        /// The Android back key acts like a left swipe, closing the panel when it is open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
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
