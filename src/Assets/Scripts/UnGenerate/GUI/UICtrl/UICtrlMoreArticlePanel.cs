/*
 * Shows a scrolling list of article search results, reusing a fixed pool of row objects instead of
 * creating one row per result. Open clears the rows and sends page 0 of the search. When the
 * "OnUpdateSearchMoreArticle" message fires, UpdateItem copies the results from
 * AppManager.Instance.SearchData into up to 20 rows spaced 120 units apart. While the panel is
 * open, each Update checks the scroll offset and moves the top row to the bottom or the bottom row
 * to the top, shifting its data by one result. Dragging past the end requests the next page;
 * canRequest lets only one request be pending, and StopGetMoreLoad re-enables it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlMoreArticlePanel : UICtrlViewRelateBase<UIViewMoreArticlePanel>
    {
        /// <summary>
        /// Results last copied from SearchData by UpdateItem; rows hold references into this list,
        /// and MoveUp and MoveDown find a row's neighbour with IndexOf.
        /// </summary>
        private List<SearchArticleItem> itemList;

        /// <summary>
        /// Rows in display order: entry 0 is the top row and the last entry is the bottom row.
        /// MoveUp and MoveDown reorder the entries as rows are recycled.
        /// </summary>
        private readonly UIItemPool<UICtrlSearchArticleItem> _itemPool = new UIItemPool<UICtrlSearchArticleItem>();

        /// <summary>
        /// Next page number to request; incremented after each send and set back to 0 by Reset.
        /// </summary>
        private int page;

        /// <summary>
        /// Local position for the next row placed under the bottom row, one 120-unit step below it.
        /// With rows at 0, -120 and -240 it is (0, -360).
        /// </summary>
        private Vector3 pos = new Vector3();
        /// <summary>
        /// False while a search request is pending; StopGetMoreLoad sets it back.
        /// </summary>
        private bool canRequest = true;

        /// <summary>
        /// While true, OnMoveUpdate skips MoveDown. Set by RefurbishPos and by a load-more drag,
        /// and cleared once UpdateItem lays out new data.
        /// </summary>
        private bool IsUnDown;

        /// <summary>
        /// While true, OnMoveUpdate skips MoveUp and UpdateItem restarts the layout from the first
        /// result.
        /// </summary>
        private bool IsUnUp;

        /// <summary>
        /// Set while MoveUp is moving a row, so a second call returns early.
        /// </summary>
        private bool upState;

        /// <summary>
        /// Set while MoveDown is moving a row; Reset clears it.
        /// </summary>
        private bool downState;

        public UICtrlMoreArticlePanel()
        {
        }

        public override void Awake()
        {
            base.Awake();
            // UpdateItem runs each time this message is raised, which is how fetched results reach
            // the rows.
            this.AddListener("OnUpdateSearchMoreArticle", this.UpdateItem);
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // The title shows one of two fixed labels, chosen by the same IndexSearch flag that
            // picks the request type.
            _cachedView.topName.text = UICtrlSearchPanel.Instance.IndexSearch ? "更多公告" : "更多帖子";
            _cachedView.ScrollView.ResetPosition();

            // Clears row data and blocks recycling before the first page is requested, so
            // UpdateItem lays the rows out from result 0.
            this.RefurbishPos();
            this.SendGetArticleRequest();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Drops the paging state and the cached article results, so the next Open starts a new
            // search from page 0.
            this.Reset();
            _cachedView.ScrollView.ResetPosition();

            this.RefurbishPos();
            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // Dragging the scroll view past its end calls OnSearchArticleMoreHandler to load the
            // next page.
            _cachedView.ScrollView.GetMoreAction = OnSearchArticleMoreHandler;
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (_uiPanel != null && _isOpen)
            {
                OnMoveUpdate();
            }
        }

        /// <summary>
        /// y is a row's height relative to the scroll view's origin. When the first row sits more
        /// than 200 units above it, that row moves to the bottom; when the second row drops below
        /// 0, the bottom row moves to the top. Example: scroll y 350 with the first row at 0 gives
        /// 350 &gt; 200, so MoveDown runs.
        /// </summary>
        public void OnMoveUpdate()
        {
            // Both checks read rows 0 and 1, so fewer than two rows means there is nothing to
            // recycle.
            if (_itemPool.Count < 2)
            {
                return;
            }
            float y = _cachedView.ScrollView.transform.localPosition.y + _itemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 200)
            {
                if (IsUnDown) return;
                MoveDown();
            }
            y = _cachedView.ScrollView.transform.localPosition.y + _itemPool.GetUnItem(1).UITrans.localPosition.y;
            if (y < 0)
            {
                if (IsUnUp) return;
                MoveUp();
            }
        }

        /// <summary>
        /// Moves the bottom row to the top, gives it the result just before the top row's and
        /// places it 120 units above that row. Example: a top row at 240 showing result 5 receives
        /// the former bottom row at 360, now showing result 4.
        /// </summary>
        private void MoveUp()
        {
            if (upState == true || itemList.Count == 0 || _itemPool.GetUnItem(0).Data == null) return;
            upState = true;
            UICtrlSearchArticleItem changeItem = _itemPool.GetUnItem(_itemPool.Count - 1);

            UICtrlSearchArticleItem oldItem = _itemPool.GetUnItem(0);
            // IndexOf returning 0 means the first result is already on top, and -1 means the top
            // row's data is not in itemList; either way nothing moves.
            if (itemList.IndexOf(oldItem.Data) <= 0)
            {
                upState = false;
                return;
            }
            _itemPool.Remove(changeItem);
            _itemPool.Insert(0, changeItem);
            // The bottom slot is now free, so the position for the next row below rises by one
            // row.
            pos = pos + Vector3.up * 120; // 移动到新位置
            try
            {
                changeItem.Data = itemList[itemList.IndexOf(oldItem.Data) - 1];
            }
            catch
            {
                return;
            }
            changeItem.UITrans.localPosition = new Vector3(0, oldItem.UITrans.localPosition.y + 120);
            _cachedView.ScrollView.mCalculatedBounds = false; //让DragScrollView重新计算边界
            upState = false;
            // Also clears downState, so MoveDown can run again after a MoveUp.
            downState = false;
        }

        /// <summary>
        /// Moves the top row to the bottom, gives it the result after the bottom row's, places it
        /// at pos and then lowers pos by 120 units.
        /// </summary>
        private void MoveDown()
        {
            if (downState == true || itemList.Count == 0) return;
            downState = true;
            UICtrlSearchArticleItem changeItem = _itemPool.GetUnItem(0);
            UICtrlSearchArticleItem oldItem = _itemPool.GetUnItem(_itemPool.Count - 1);
            // Nothing follows the bottom row when it is empty or shows the last result. If
            // SearchData reports more pages, downState is cleared so recycling can resume once
            // they arrive.
            if (oldItem.Data == null || itemList.IndexOf(oldItem.Data) == itemList.Count - 1)
            {
                if (AppManager.Instance.SearchData.ArticleMore)
                {
                    downState = false;
                    return;
                }
                return;
            }
            _itemPool.Remove(changeItem);
            _itemPool.Add(changeItem);
            try
            {
                changeItem.Data = itemList[itemList.IndexOf(oldItem.Data) + 1];
            }
            catch
            {
                return;
            }
            changeItem.UITrans.localPosition = pos;
            pos = pos + Vector3.down * 120; // 移动到新位置
            _cachedView.ScrollView.mCalculatedBounds = false; //让DragScrollView重新计算边界
            downState = false;
        }

        /// <summary>
        /// Blocks recycling in both directions until the next UpdateItem, puts the first row back
        /// at the origin and clears every row's data, so UpdateItem starts again from result 0.
        /// </summary>
        public void RefurbishPos()
        {
            IsUnUp = true;
            IsUnDown = true;
            pos = new Vector3(0, 0);
            if (_itemPool.Count > 0)
            {
                _itemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _itemPool.Count; i++)
            {
                UICtrlSearchArticleItem changeItem = _itemPool.GetItem(i);
                changeItem.Data = null;
            }
        }

        /// <summary>
        /// Normally relays the rows from pos, starting with the result the top row shows; after
        /// RefurbishPos it starts from result 0 at the origin. Missing rows are created, up to 20
        /// in all. Example: a first page of 8 results on an empty pool creates rows at y 0 to -840
        /// and leaves pos at -960.
        /// </summary>
        private void UpdateItem()
        {
            itemList = AppManager.Instance.SearchData.SearchArticle;
            int j = 0;
            // Matches the top row's result by Id, so refreshed data keeps the list where the user
            // had scrolled.
            if (_itemPool.Count > 0 && _itemPool.GetUnItem(0).Data != null)
            {
                foreach (SearchArticleItem item in itemList)
                {
                    if (item.Id == _itemPool.GetUnItem(0).Data.Id)
                    {
                        j = itemList.IndexOf(item);
                        break;
                    }
                }
            }
            if (IsUnUp)
            {
                j = 0;
            }
            if (j == 0)
            {
                pos = new Vector3(0, 0);
            }
            // i is the row index and j the result index; the loop stops at the last result or
            // after 20 rows.
            for (int i = 0; j < itemList.Count && i < 20; i++, j++)
            {
                if (i < _itemPool.Count)
                {
                    UICtrlSearchArticleItem changeItem = new UICtrlSearchArticleItem();
                    //需要刷新的情况
                    if (IsUnUp)
                    {
                        //本来是起始的情况
                        changeItem = _itemPool.GetItem(i);
                        changeItem.Data = itemList[i];
                        changeItem.UITrans.localPosition = pos;
                        pos = pos + Vector3.down * 120; // 移动到新位置
                    }
                    else
                    {
                        //原来在后面，现在
                        changeItem = _itemPool.GetUnItem(i);
                        if (changeItem.Data == null)
                        {
                            changeItem.Data = itemList[j];
                            changeItem.UITrans.localPosition = pos;
                            pos = pos + Vector3.down * 120; // 移动到新位置
                        }
                        else
                        {
                            changeItem.Data = itemList[j];
                            changeItem.UITrans.localPosition = pos;
                            pos = pos + Vector3.down * 120; // 移动到新位置
                        }
                        changeItem.Visible = true;

                    }
                }
                else
                {
                    // There are more results than rows, so a new row is created at pos and
                    // appended to the bottom of the pool.
                    UICtrlSearchArticleItem searchArticleItem = new UICtrlSearchArticleItem();
                    searchArticleItem.Init(_cachedView.itemRoot, pos);
                    SearchArticleItem item = itemList[j];
                    searchArticleItem.Data = item;
                    pos = pos + Vector3.down * 120; // 移动到新位置
                    _itemPool.Add(searchArticleItem);
                }
            }
            IsUnUp = false;
            IsUnDown = false;
            // The drag-to-load-more gesture is offered only while SearchData reports further
            // pages.
            if (AppManager.Instance.SearchData.ArticleMore)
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
        /// Blocks MoveDown and sets pos to the top row's position, so the next UpdateItem relays
        /// the rows from there. It then requests the next page and shows the scroll view's loading
        /// state.
        /// </summary>
        public void OnSearchArticleMoreHandler()
        {
            IsUnDown = true;
            if (_itemPool.Count > 0)
            {
                pos = _itemPool.GetUnItem(0).UITrans.localPosition;
            }
            SendGetArticleRequest();
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        /// <summary>
        /// Sends the current page unless a request is pending. Empty search text returns without
        /// sending and leaves canRequest unchanged. StopGetMoreLoad is passed as the callback.
        /// </summary>
        private void SendGetArticleRequest()
        {
            if (canRequest)
            {
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty) return;
                if (UICtrlSearchPanel.Instance.IndexSearch)
                {
                    AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.EArticle, StopGetMoreLoad);
                }
                else
                {
                    AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.BarDongtai, StopGetMoreLoad);
                }
                page++;
                canRequest = false;
            }
        }

        /// <summary>
        /// Goes back to page 0, hides every pooled row and empties the article results held by
        /// SearchData.
        /// </summary>
        private void Reset()
        {
            page = 0;
            downState = false;
            _itemPool.SetActive(false);
            AppManager.Instance.SearchData.ClearArticleInfo();
        }

        /// <summary>
        /// If the search text still matches what was searched, or the panel is closed, another
        /// request is allowed. If the text changed while the panel is open, the old results are
        /// dropped and page 0 of the new text is requested, so canRequest stays false until that
        /// reply arrives. Unless the new text is empty, the scroll view is then told the load has
        /// finished.
        /// </summary>
        public void StopGetMoreLoad()
        {
            if (UICtrlSearchPanel.Instance.SearchText == AppManager.Instance.SearchData.SearchedText || !_isOpen)
            {
                canRequest = true;
            }
            else if (UICtrlSearchPanel.Instance.SearchText != AppManager.Instance.SearchData.SearchedText && _isOpen)
            {
                Reset();
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty) return;
                if (UICtrlSearchPanel.Instance.IndexSearch)
                {
                    AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.EArticle, StopGetMoreLoad);
                }
                else
                {
                    AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.BarDongtai, StopGetMoreLoad);
                }
                page++;
            }
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlMoreArticlePanel>(false);
        }

        /// <summary>
        /// The Android back key and a left swipe both close the panel, but only while it is open.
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
