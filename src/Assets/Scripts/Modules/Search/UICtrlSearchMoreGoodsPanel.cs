/*
 * Shows the full, paged list of goods search results with a fixed pool of row controllers that are
 * recycled as the list scrolls. Opening resets the rows and requests page 0. Each request's
 * callback decides whether another page may be asked for, and the data itself arrives through the
 * "OnUpdateSearchMoreGoods" event, which lays the rows out again. While the panel is open, each
 * frame checks the first two pooled rows against the scroll offset and moves a row from one end of
 * the pool to the other. Rows sit at x = -360 and are spaced 96 units apart, and pos always holds
 * the slot just below the last row.
 */
using System;
using System.Collections.Generic;


    using UnityEngine;
namespace E
{
    [UICtrlBase]
    public class UICtrlSearchMoreGoodsPanel : UICtrlViewRelateBase<UIViewSearchMoreGoodsPanel>
    {
        /// <summary>
        /// Row controllers in display order: index 0 is the top row and the last index is the
        /// bottom row.
        /// </summary>
        private UIItemPool<UICtrlSearchGoodsItem> goodsItemPool = new UIItemPool<UICtrlSearchGoodsItem>();
        private List<GoodsMarketInfo> goodsList = new List<GoodsMarketInfo>();
        /// <summary>
        /// Next page number to request. It goes up by one on each send and returns to 0 in Reset.
        /// </summary>
        private int page;
        /// <summary>
        /// When set, OnMoveUpdate does no recycling. RefurbishPos and OnGoodsMoreHandler set these
        /// flags, and UpdateItem clears them. IsUnUp also makes UpdateItem lay the rows out again
        /// from index 0.
        /// </summary>
        private bool IsUnDown;
        private bool IsUnUp;
        /// <summary>
        /// Guards that stop MoveUp and MoveDown from running again while one is already in
        /// progress.
        /// </summary>
        private bool upState = false;
        private bool downState = false;
        /// <summary>
        /// Position where the next row appended at the bottom will go.
        /// </summary>
        private Vector3 pos = new Vector3();
        /// <summary>
        /// Allows only one goods request in flight. It is cleared on send and set again in
        /// StopGetMoreLoad.
        /// </summary>
        private bool canRequest = true;

        public override void Awake()
        {
            AddListener("OnUpdateSearchMoreGoods", UpdateItem);
            base.Awake();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim)) {
                return false;
            }
            _cachedView.ScrollView.ResetPosition();
            RefurbishPos();
            SendGetGoodsRequest();
            return true;
        }

        /// <summary>
        /// Closing rewinds the scroll view, clears the rows and resets paging, so the next Open
        /// starts again from page 0.
        /// </summary>
        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim)) {
                return false;
            }
            _cachedView.ScrollView.ResetPosition();
            RefurbishPos();
            Reset();
            return true;
        }

        public override bool Init()
        {
            if(!base.Init()) {
                return false;
            }
            _cachedView.uictrl = this;
            // Parents the panel under the market manager's UI root, and routes the scroll view's
            // pull-to-load gesture to OnGoodsMoreHandler.
            _uiTrans.parent = MarketManager.Instance.UITrans;
            _cachedView.ScrollView.GetMoreAction = OnGoodsMoreHandler;
            return true;
        }

        public override void Update()
        {
            base.Update();
            if(_uiPanel == null || !_isOpen) {
                return;
            }
            OnMoveUpdate();
        }

        public void OnMoveUpdate()
        {
            // Needs at least two rows, because it reads pooled rows 0 and 1.
            if(goodsItemPool.Count < 2) {
                return;
            }
            // dis is how far the top row sits above the scroll origin. Once it passes 200, the top
            // row is recycled to the bottom. This return also skips the upward check below.
            var dis = _cachedView.ScrollView.transform.localPosition.y + goodsItemPool.GetUnItem(0).UITrans.localPosition.y;
            if(dis > 200) {
                if(IsUnDown) {
                    return;
                }
                MoveDown();
            }

            // If the second row falls below the origin, the user has scrolled back toward the top,
            // so the bottom row is recycled to the top.
            dis = _cachedView.ScrollView.transform.localPosition.y + goodsItemPool.GetUnItem(1).UITrans.localPosition.y;
            
            if (dis < 0) {
                if(IsUnUp) {
                    return;
                }
                MoveUp();
            }
        }

        private void MoveUp()
        {

            if (upState || goodsList.Count == 0 || goodsItemPool.GetUnItem(0).Data==null) {
                return;
            }
            upState = true;
            UICtrlSearchGoodsItem move = goodsItemPool.GetUnItem(goodsItemPool.Count - 1);
            UICtrlSearchGoodsItem up = goodsItemPool.GetUnItem(0);
            // The top row already shows the first goods, so there is nothing above it to show.
            if (goodsList.IndexOf(up.Data) == 0) {
                upState = false;
                return;
            }
            goodsItemPool.Remove(move);
            goodsItemPool.Insert(0, move);
            // The bottom slot is freed, so the append position moves up one row.
            pos += Vector3.up * 96;
            try {
                move.Data = goodsList[goodsList.IndexOf(up.Data) - 1];
            }
            catch {
                return;
            }
            // The recycled row takes the goods just before the old top row and sits 96 above it.
            // For example, a top row at y = -960 showing index 10 gives the moved row index 9 at y
            // = -864.
            move.UITrans.localPosition = new Vector3(-360, up.UITrans.localPosition.y + 96);
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
        }

        private void MoveDown()
        {

            if (downState || goodsList.Count == 0) {
                return;
            }
            downState = true;
            UICtrlSearchGoodsItem move = goodsItemPool.GetUnItem(0);
            UICtrlSearchGoodsItem down = goodsItemPool.GetUnItem(goodsItemPool.Count - 1);
            // If the bottom row has no data or already shows the last goods, nothing is recycled.
            // Further rows come only through pull-to-load.
            if (down.Data==null||goodsList.IndexOf(down.Data) == goodsList.Count - 1) {
                if(AppManager.Instance.SearchData.GoodsMore) {
                    downState = false;
                    return;
                }
                downState = false;
                return;
            }
            goodsItemPool.Remove(move);
            goodsItemPool.Add(move);
            try {
                move.Data = goodsList[goodsList.IndexOf(down.Data) + 1];
            }
            catch {
                return;
            }
            // The old top row is placed in the slot below the bottom row and takes the next goods.
            // pos then steps down one row.
            move.UITrans.localPosition = pos;
            pos += Vector3.down * 96;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
        }

        /// <summary>
        /// Puts the layout back to its start: both flags block recycling, pos and the first row go
        /// back to (-360, 0), and every row loses its data. With no data in the first row,
        /// UpdateItem's lookup finds nothing and starts at index 0.
        /// </summary>
        public void RefurbishPos()
        {
            IsUnUp = true;
            IsUnDown = true;
            pos = new Vector3(-360, 0, 0);
            if(goodsItemPool.Count > 0) {
                goodsItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for(int i = 0; i < goodsItemPool.Count; i++) {
                UICtrlSearchGoodsItem item = goodsItemPool.GetItem(i);
                item.Data = null;
            }
        }

        private void UpdateItem()
        {
            // Hides every pooled row first, so rows past the end of a shorter list do not keep
            // showing old goods.
            goodsItemPool.SetActive(false);
            goodsList = AppManager.Instance.SearchData.SearchGoodsInfo;
            int index = 0;
            // Finds where the current top row's goods sit in the refreshed list, so the rows
            // refill from the window already on screen. For example, if that goods is now at index
            // 30 of 45, the rows show indices 30 to 44.
            if(goodsItemPool.Count > 0&& goodsItemPool.GetUnItem(0).Data != null) {
                foreach(var item in goodsList) {
                    if (item.goodsId==goodsItemPool.GetUnItem(0).Data.goodsId) {
                        index = goodsList.IndexOf(item);
                        break;
                    }
                }
            }
            if (IsUnUp) {
                index = 0;
            }
            if (index == 0) {
                pos = new Vector3(-360, 0, 0);
            }
            // Fills at most 20 rows. Existing pooled rows are reused first, and new rows are
            // created only when the list needs more rows than the pool holds.
            for (int i = 0; index < goodsList.Count && i < 20; i++,index++) {
                if (i < goodsItemPool.Count) {
                    UICtrlSearchGoodsItem item = new UICtrlSearchGoodsItem();
                    if (IsUnUp) {
                        item = goodsItemPool.GetItem(i);
                        item.Data = goodsList[i];
                        item.UITrans.localPosition = pos;
                        pos += Vector3.down * 96;
                    }
                    else {
                        item = goodsItemPool.GetUnItem(i);
                        if (item.Data == null) {
                            item.Data = goodsList[index];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * 96;
                        }
                        else {
                            item.Data = goodsList[index];
                            item.UITrans.localPosition = pos;
                            pos += Vector3.down * 96;
                        }

                        item.Visible = true;
                    }
                }
                else {
                    UICtrlSearchGoodsItem item = new UICtrlSearchGoodsItem();
                    item.Init(_cachedView.itemRoot, pos);
                    GoodsMarketInfo data = goodsList[index];
                    item.Data = data;
                    pos += Vector3.down * 96;
                    goodsItemPool.Add(item);
                }
            }
            IsUnUp = false;
            IsUnDown = false;
            // Pull-to-load stays enabled only while the search data reports more goods. Otherwise
            // the scroll view shows its no-more state.
            if(AppManager.Instance.SearchData.GoodsMore) {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
                _cachedView.ScrollView.CanDragToGetMore = false;

            }
        }

        public void OnGoodsMoreHandler()
        {
            IsUnDown = true;
            if(goodsItemPool.Count>0) {
                // Restarts the layout from the top row's position, to match UpdateItem refilling
                // from the top row's goods. IsUnDown stops recycling downward until the new page
                // has been laid out.
                pos = goodsItemPool.GetUnItem(0).UITrans.localPosition;
            }
            SendGetGoodsRequest();
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        
        private void SendGetGoodsRequest()
        {
            // Does nothing while a request is in flight or when the search box is empty. The page
            // size comes from UICtrlSearchPanel.num.
            if(canRequest) {
                if(UICtrlSearchPanel.Instance.SearchText == string.Empty) {
                    return;
                }
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.Goods, StopGetMoreLoad);
                page++;
                canRequest = false;
            }
        }

        private void Reset()
        {
            page = 0;
            goodsItemPool.SetActive(false);
            // Clears the goods stored in the shared search data as well as the rows on screen.
            AppManager.Instance.SearchData.ClearGoodsInfo();
        }

        /// <summary>
        /// Callback for each goods request. If the search text still matches the text the results
        /// were fetched for, another request is allowed. If the text changed while the panel is
        /// open, paging restarts at page 0 with the new text and canRequest stays cleared for that
        /// new request. In all cases the scroll view is told that loading has finished.
        /// </summary>
        public void StopGetMoreLoad()
        {
            if (UICtrlSearchPanel.Instance.SearchText == AppManager.Instance.SearchData.SearchedText) {
                canRequest = true;
            }
            else if(UICtrlSearchPanel.Instance.SearchText != AppManager.Instance.SearchData.SearchedText&&_isOpen) {
                Reset();
                if(UICtrlSearchPanel.Instance.SearchText == string.Empty) {
                    canRequest = true;
                    _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
                    return;
                }
                AppManager.Instance.SearchData.SendSearchRequest(UICtrlSearchPanel.Instance.SearchText, page, UICtrlSearchPanel.num, SearchType.Goods, StopGetMoreLoad);
                page++;
            }
            else {
                canRequest = true;
            }
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlSearchMoreGoodsPanel>();
           
        }

        public override void AndroidReturnEvent() {
            SwipeLeftEvent();
        }
        /// <summary>
        /// Back and swipe close the panel only while it is open.
        /// </summary>
        public override void SwipeLeftEvent() {
            if(_isOpen) {
                OnReturnClickHandler();
            }
        }
    }
}
