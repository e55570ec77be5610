/*
 * Shows a scrolling list of dongtai search results using a fixed pool of row objects whose heights
 * differ per row. The Instance property finds the panel through GUIManager and caches it. Open
 * resets the scroll view and requests page 0. When "OnUpdateSearchDongtai" fires, UpdateItem lays
 * out up to 15 rows from SearchData, stacking each row under the previous one by its Height, and
 * shows noneLabel when there are no results. Each Update recycles rows between the top and the
 * bottom as the list scrolls. A drag past the end requests the next page, and canRequest allows
 * only one request at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlSearchDongtaiPanel : UICtrlViewRelateBase<UIViewSearchDongtaiPanel>
    {
        private static UICtrlSearchDongtaiPanel _instance = null;
        /// <summary>
        /// Returns the cached panel, asking GUIManager for it while the cache is null; once found,
        /// it is kept for later calls.
        /// </summary>
        public static UICtrlSearchDongtaiPanel Instance
        {
            get
            {
                UICtrlSearchDongtaiPanel panel = _instance == null ?
                    GUIManager.Instance.GetUI<UICtrlSearchDongtaiPanel>() : _instance;
                _instance = panel;
                return panel;
            }
        }
        private List<EDongtaiItem> dongtaiList;
        /// <summary>
        /// Rows in display order, with index 0 on top; MoveUp and MoveDown reorder the entries as
        /// rows are recycled.
        /// </summary>
        private readonly UIItemPool<UICtrlItemDongtaiList> dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();
        private int page;
        private int heigh;
        /// <summary>
        /// Position for the next row under the bottom row. Because rows differ in height, it
        /// advances by each row's Height: rows of 400 and 250 stacked from the origin leave it at
        /// (0, -650).
        /// </summary>
        private Vector3 pos = new Vector3();
        /// <summary>
        /// False while a request is pending; StopGetMoreLoad sets it back.
        /// </summary>
        private bool canRequest = true;

        /// <summary>
        /// While set, OnMoveUpdate skips MoveDown.
        /// </summary>
        private bool IsUnDown;

        /// <summary>
        /// While set, OnMoveUpdate skips MoveUp and UpdateItem lays out from the first result at
        /// the origin.
        /// </summary>
        private bool IsUnUp;

        /// <summary>
        /// Set while MoveUp is moving a row.
        /// </summary>
        private bool upState;

        /// <summary>
        /// Set while MoveDown is moving a row; cleared at the start of each UpdateItem.
        /// </summary>
        private bool downState;

        public UICtrlSearchDongtaiPanel()
        {

        }

        public override void Awake()
        {
            base.Awake();
            // UpdateItem runs each time this message is raised.
            this.AddListener("OnUpdateSearchDongtai", UpdateItem);
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            _cachedView.ScrollView.ResetPosition();
            // The scroll transform and clip offset are set to the same fixed values that
            // OnReturnClickHandler restores before closing.
            _cachedView.ScrollView.transform.localPosition = new Vector3(0, 0, 0);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, -63);
            this.SendGetSearchDongtaiRequest();
            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // The panel is reparented under MarketManager's UI transform once, at init.
            _uiTrans.parent = MarketManager.Instance.UITrans;
            // A drag past the end of the list calls OnSearchArticleMoreHandler to load the next
            // page.
            _cachedView.ScrollView.GetMoreAction = OnSearchArticleMoreHandler;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            // Reset and RefurbishPos run before base.Close, so the results are cleared and the
            // rows emptied whatever the base close returns.
            this.Reset();
            this.RefurbishPos();
            return base.Close(ignoreAnim);
        }

        public override void Update()
        {
            base.Update();
            // Recycling starts only after Init has succeeded.
            if (!_isInit)
            {
                return;
            }
            OnMoveUpdate();
        }

        /// <summary>
        /// Blocks recycling in both directions until the next UpdateItem, puts the first row at the
        /// origin and clears each row's data.
        /// </summary>
        public void RefurbishPos()
        {
            IsUnUp = true;
            IsUnDown = true;
            pos = Vector3.zero;
            if (dongtaiItemPool.Count > 0)
            {
                dongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < dongtaiItemPool.Count; i++)
            {
                UICtrlItemDongtaiList changeItem = dongtaiItemPool.GetItem(i);
                changeItem.Data = null;
            }
        }
        /// <summary>
        /// Needs at least three rows. y is a row's height relative to the scroll view's origin. If
        /// the first row is more than 3000 units above it, MoveDown runs; if the second row's
        /// height plus 300 falls below 1000, MoveUp runs. Example: scroll y 3200 with the first row
        /// at 0 gives 3200 &gt; 3000.
        /// </summary>
        public void OnMoveUpdate()
        {
            if (dongtaiItemPool.Count < 3)
            {
                return;
            }
            float y = _cachedView.ScrollView.transform.localPosition.y + dongtaiItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (y > 3000)
            {
                if (IsUnDown) return;
                MoveDown();
            }
            y = _cachedView.ScrollView.transform.localPosition.y + dongtaiItemPool.GetUnItem(1).UITrans.localPosition.y + 300;
            if (y < 1000)
            {
                if (IsUnUp) return;
                MoveUp();
            }
        }
        /// <summary>
        /// Moves the bottom row to the top, gives it the result before the top row's and places it
        /// its own Height above that row.
        /// </summary>
        private void MoveUp()
        {
            if (upState == true || dongtaiList.Count == 0 || dongtaiItemPool.GetItem(0).Data == null) return;
            upState = true;
            UICtrlItemDongtaiList changeItem = dongtaiItemPool.GetUnItem(dongtaiItemPool.Count - 1);
            UICtrlItemDongtaiList oldItem = dongtaiItemPool.GetItem(0);
            // A value of 0 means the first result is already on top, and -1 means the top row's
            // data is not in dongtaiList; either way nothing moves.
            if (dongtaiList.IndexOf(oldItem.Data) <= 0)
            {
                upState = false;
                return;
            }
            dongtaiItemPool.Remove(changeItem);
            dongtaiItemPool.Insert(0, changeItem);
            // The freed bottom slot lets pos rise by the recycled row's Height.
            pos += Vector3.up * changeItem.Height; // 移动到新位置
            try
            {
                changeItem.Data = dongtaiList[dongtaiList.IndexOf(oldItem.Data) - 1];
            }
            catch
            {
                return;
            }
            changeItem.UITrans.localPosition = new Vector3(0, oldItem.UITrans.localPosition.y + changeItem.Height);
            _cachedView.ScrollView.mCalculatedBounds = false; //让DragScrollView重新计算边界
            upState = false;
            downState = false;
        }

        /// <summary>
        /// Moves the top row to the bottom, gives it the result after the bottom row's, places it
        /// at pos and lowers pos by its Height.
        /// </summary>
        private void MoveDown()
        {
            if (downState == true || dongtaiList.Count == 0) return;
            downState = true;
            UICtrlItemDongtaiList changeItem = dongtaiItemPool.GetUnItem(0);
            UICtrlItemDongtaiList oldItem = dongtaiItemPool.GetItem(dongtaiItemPool.Count - 1);
            oldItem.Data = dongtaiItemPool.GetItem(dongtaiItemPool.Count - 1).Data;
            // There is no following result when the bottom row is empty or shows the last one.
            // downState is cleared only when SearchData reports more pages, so recycling resumes
            // once they load.
            if (oldItem.Data == null || dongtaiList.IndexOf(oldItem.Data) == dongtaiList.Count - 1)
            {
                if (AppManager.Instance.SearchData.DongtaiMore)
                {
                    downState = false;
                    return;
                }
                return;
            }
            dongtaiItemPool.Remove(changeItem);
            dongtaiItemPool.Add(changeItem);
            try
            {
                changeItem.Data = dongtaiList[dongtaiList.IndexOf(oldItem.Data) + 1];
            }
            catch
            {
                return;
            }
            changeItem.UITrans.localPosition = pos;
            pos += Vector3.down * changeItem.Height; // 移动到新位置
            _cachedView.ScrollView.mCalculatedBounds = false; //让DragScrollView重新计算边界
            downState = false;
        }

        /// <summary>
        /// Works only while the panel is open. Normally it continues from the result matched by the
        /// top row's id at the current pos; after RefurbishPos it starts at result 0 at the origin.
        /// Up to 15 rows are filled, and extra rows are created as needed.
        /// </summary>
        private void UpdateItem()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            downState = false;
            dongtaiList = AppManager.Instance.SearchData.SearchEDongtai;
            int j = 0;
            // All pooled rows are hidden before the layout pass.
            dongtaiItemPool.SetActive(false);
            if (dongtaiItemPool.Count > 0 && dongtaiItemPool.GetUnItem(0).Data != null)
            {

                foreach (EDongtaiItem item in dongtaiList)
                {
                    if (item.id == dongtaiItemPool.GetItem(0).Data.id)
                    {
                        j = dongtaiList.IndexOf(item);
                        break;
                    }
                }
            }
            if (IsUnUp)
            {
                j = 0;
                pos = Vector3.zero;
            }
            // i counts rows and j counts results; the loop ends at the last result or after 15
            // rows.
            for (int i = 0; j < dongtaiList.Count && i < 15; i++, j++)
            {
                if (i < dongtaiItemPool.Count)
                {
                    UICtrlItemDongtaiList changeItem = new UICtrlItemDongtaiList();
                    //需要刷新的情况
                    if (IsUnUp)
                    {
                        //本来是起始的情况
                        changeItem = dongtaiItemPool.GetItem(i);
                        changeItem.Data = dongtaiList[i];
                        changeItem.Index = i;
                        changeItem.UITrans.localPosition = pos;
                        pos += Vector3.down * changeItem.Height; // 移动到新位置
                    }
                    else
                    {
                        //原来在后面，现在
                        changeItem = dongtaiItemPool.GetItem(i);
                        if (changeItem.Data == null)
                        {
                            changeItem.Data = dongtaiList[j];
                            changeItem.Index = j;
                            changeItem.UITrans.localPosition = pos;
                            pos += Vector3.down * changeItem.Height; // 移动到新位置
                        }
                        else
                        {
                            changeItem.Index = j;
                            changeItem.Data = dongtaiList[j];
                            changeItem.UITrans.localPosition = pos;
                            pos += Vector3.down * changeItem.Height; // 移动到新位置
                        }
                        changeItem.Visible = true;

                    }
                }
                else
                {
                    // There are more results than rows, so a new row is created at pos, stacked by
                    // its Height and appended to the pool.
                    UICtrlItemDongtaiList dongtaiItemList = new UICtrlItemDongtaiList();
                    dongtaiItemList.Init(_cachedView.itemRoot, pos);
                    EDongtaiItem item = dongtaiList[j];
                    dongtaiItemList.Data = item;
                    pos += Vector3.down * dongtaiItemList.Height;
                    dongtaiItemPool.Add(dongtaiItemList);
                }
            }
            UpdateHasMore();
            IsUnUp = false;
            IsUnDown = false;
            // noneLabel is shown only when the search returned no results.
            if (dongtaiList.Count <= 0)
            {
                _cachedView.noneLabel.SetActive(true);
            }
            else
            {
                _cachedView.noneLabel.SetActive(false);
            }
        }

        /// <summary>
        /// Offers drag-to-load-more only while SearchData reports further pages; otherwise the
        /// scroll view shows there is nothing more to get.
        /// </summary>
        private void UpdateHasMore()
        {
            if (AppManager.Instance.SearchData.DongtaiMore)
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
        /// Blocks MoveDown and sets pos to the top row's position, so UpdateItem relays the rows
        /// from there. It then requests the next page and shows the loading state.
        /// </summary>
        public void OnSearchArticleMoreHandler()
        {
            IsUnDown = true;
            if (dongtaiItemPool.Count > 0)
            {
                pos = dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            SendGetSearchDongtaiRequest();
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        /// <summary>
        /// Sends the current page unless a request is pending; empty text sends nothing and leaves
        /// canRequest unchanged.
        /// </summary>
        private void SendGetSearchDongtaiRequest()
        {
            if (canRequest)
            {
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty) return;
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.Dongtai, StopGetMoreLoad);
                page++;
                canRequest = false;
            }
        }

        /// <summary>
        /// Goes back to page 0, hides the rows and clears the dongtai results in SearchData.
        /// </summary>
        private void Reset()
        {
            page = 0;
            dongtaiItemPool.SetActive(false);
            AppManager.Instance.SearchData.ClearDongtaiInfo();
        }

        /// <summary>
        /// If the text still matches what was searched, or the panel is closed, requests are
        /// allowed again. If the text changed while the panel is open, the results are cleared and
        /// page 0 of the new text is requested, so canRequest stays false until that reply arrives.
        /// Unless the new text is empty, the scroll view is then told loading has finished.
        /// </summary>
        public void StopGetMoreLoad()
        {
            if (UICtrlSearchPanel.Instance.SearchText == AppManager.Instance.SearchData.SearchedText)
            {
                canRequest = true;
            }
            else if (UICtrlSearchPanel.Instance.SearchText != AppManager.Instance.SearchData.SearchedText && _isOpen)
            {
                Reset();
                if (UICtrlSearchPanel.Instance.SearchText == string.Empty) return;
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.Dongtai, StopGetMoreLoad);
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
            // Restores the scroll position and clip offset that Open sets, before closing.
            _cachedView.ScrollView.ResetPosition();
            _cachedView.ScrollView.transform.localPosition = new Vector3(0, 0, 0);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, -63);
            GUIFrontUIManager.Instance.CloseUI<UICtrlSearchDongtaiPanel>(false);
        }

        /// <summary>
        /// The Android back key and a left swipe both close the panel while it is open.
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
