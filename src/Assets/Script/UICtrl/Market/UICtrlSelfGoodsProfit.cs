/*
 * Lists the user's option goods, or goods search results, as reusable rows in a scroll view.
 * Typing in the search box sends a page-0 request of 15 items through SearchData, and pulling at
 * the end of the list requests later pages. `CanSearchRequestAgain` blocks a new search while one
 * is outstanding. Each callback compares `SearchedText` with the current text and re-sends if the
 * user typed in the meantime. While open with rows, every 3 seconds it asks UserData to refresh
 * market info, and the `OnUpdateProfitSelfGoodsInfo` notification rebuilds the rows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlSelfGoodsProfit : UICtrlViewRelateBase<UIViewSelfGoodsProfit>
    {
        /// <summary>
        /// Real time of the last periodic refresh; `Update` refreshes again once more than 3
        /// seconds have passed.
        /// </summary>
        private float _lastUpdateTime = 0f;
        /// <summary>
        /// Next page index for get-more; a new search sets it to 1 after requesting page 0, and
        /// each get-more request increments it.
        /// </summary>
        private int page;
        private EGoodsInfoType _goodsInfoType;
        private List<UICtrlItemSelfOption> itemList = new List<UICtrlItemSelfOption>();
        private static UICtrlSelfGoodsProfit _instance;

        private string _searchText;

        /// <summary>
        /// False while a search request is outstanding; the receive callbacks set it true again.
        /// </summary>
        private bool CanSearchRequestAgain = true;

        public EGoodsInfoType GoodsInfoType { get { return _goodsInfoType; } }

        public static UICtrlSelfGoodsProfit Instance
        {
            get
            {
                // The first access looks the panel up through GUIManager and caches it; a null
                // result is not cached, so the next access looks again.
                UICtrlSelfGoodsProfit ctrl = _instance == null ? GUIManager.Instance.GetUI<UICtrlSelfGoodsProfit>() : _instance;
                _instance = ctrl;
                return ctrl;
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
        }

        #region override
        public override void Awake()
        {
            AddListener(ENotify.OnUpdateProfitSelfGoodsInfo, UpdateCangpinItem);
            SetAnimInfoHomePageChildPageNew();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // Pulling past the end of the scroll view calls `OnGoodsMoreHandler`.
            _cachedView.scrollView.GetMoreAction = OnGoodsMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            OnSelfOptionGoodsUpdate();
            // Runs after the rebuild in `OnSelfOptionGoodsUpdate`, so it overrides whatever
            // `UpdateHasMore` set and leaves get-more off right after opening.
            _cachedView.scrollView.CanDragToGetMore = false;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // `Clear` calls `Reset` again, so search data and rows are rebuilt twice here.
            Reset();
            Clear();
            return true;
        }

        public override void Update()
        {
            base.Update();
            // Uses real time, so refreshes continue when timeScale is zero, and only runs when at
            // least one row exists.
            if (_isInit && _isOpen && _cachedView.itemroot.childCount > 0 && (Time.realtimeSinceStartup - _lastUpdateTime > 3f))
            {
                _lastUpdateTime = Time.realtimeSinceStartup;
                OnRefreshPanel();
            }
        }
        #endregion

        private void UpdateCangpinItem()
        {
            // All rows are hidden first, so rows beyond the new list length stay hidden.
            for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].Visible = false;
			}
            List<GoodsMarketInfo> infosSearch = AppManager.Instance.SearchData.SearchGoodsInfo;
            List<GoodsMarketInfo> infos = AppManager.Instance.UserData.OptionGoods;
            List<GoodsMarketInfo> listInfos = new List<GoodsMarketInfo>();
            // Non-empty search results take priority over option goods.
            if (infosSearch.Count == 0)
            {
                listInfos = infos;
            }
            else
            {
                _cachedView.scrollView.CanDragToGetMore = true;
                listInfos = infosSearch;
            }
            for (int i = 0; i < listInfos.Count; i++)
            {
                if (i < itemList.Count)
                {
                    UICtrlItemSelfOption item = itemList[i];
                    // Rows sit 116 units apart going down; for example i = 3 is placed at y =
                    // -348.
                    item.UITrans.localPosition = new Vector3(0f, -i * 116);
                    item.Data = listInfos[i];
                    item.Visible = true;
                }
                else
                {
                    // A new row is created only when the list is longer than the rows already
                    // built.
                    UICtrlItemSelfOption item = new UICtrlItemSelfOption();
                    item.Init(_cachedView.itemroot, new Vector3(0f, -i * 116));
                    item.uiCtrlProfit = this;
                    item.Data = listInfos[i];
                    itemList.Add(item);
                }
            }
            _cachedView.scrollView.isCanGetMore = true;
            UpdateHasMore();
            _cachedView.scrollView.UpdatePosition();
        }

        private void UpdateHasMore()
        {
            // SearchData's `GoodsMore` flag decides whether dragging fetches more; without it, the
            // list is marked as having nothing more.
            if (AppManager.Instance.SearchData.GoodsMore == true)
            {
                _cachedView.scrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.scrollView.CanDragToGetMore = false;
                _cachedView.scrollView.DragToRefresh.NoMoreToGet();
            }
        }

        private void OnSelfOptionGoodsUpdate()
        {
            if (!_isInit)
            {
                return;
            }
            UpdateCangpinItem();
        }

        public void OnRefreshPanel()
        {
            AppManager.Instance.UserData.UpdateSelfOptionMarketInfo();
        }

        public void GoodsInfoTypeClick()
        {
            // Cycles through five values, so after 4 it wraps back to 0.
            _goodsInfoType = (EGoodsInfoType)(((int)_goodsInfoType + 1) % 5);
            UpdateCangpinItem();
        }

        public void OnReturnClickHandler()
        {
            Reset();
            Clear();
            GUIFrontUIManager.Instance.CloseUI<UICtrlSelfGoodsProfit>(false);
        }

        public void SearchTextChange()
        {
            // Spaces are removed, so "a b" searches for "ab".
            _searchText = _cachedView.searchInputText.value.Replace(" ", string.Empty);
            // Text typed while a request is outstanding is not sent here; the callback notices the
            // mismatch and re-sends. Clearing the box falls back to option goods.
            if (_searchText != string.Empty && CanSearchRequestAgain == true)
            {
                SendSearchNewRequest();
            }
            else if (string.IsNullOrEmpty(_searchText))
            {
                Reset();
            }
        }

        public void OnGoodsMoreHandler()
        {
            SendGetGoodsRequest();
            _cachedView.scrollView.DragToRefresh.DragToGetMore();
        }

        private void SendGetGoodsRequest()
        {
            // Get-more does nothing when there is no search text.
            if (_searchText == string.Empty)
            {
                return;
            }
            // After a new search, `page` is 1, so the first get-more fetches page 1 and leaves
            // `page` at 2.
            AppManager.Instance.SearchData.SendSearchRequest(_searchText, page, 15, SearchType.Goods, StopGetMoreLoad);
            page++;
            CanSearchRequestAgain = false;
        }

        public void StopGetMoreLoad()
        {
            // If the results match the current text, new requests are allowed again. Otherwise the
            // search restarts from page 0 with this same callback and stays blocked until it
            // matches.
            if (_searchText == AppManager.Instance.SearchData.SearchedText)
            {
                CanSearchRequestAgain = true;
            }
            else if (_searchText != AppManager.Instance.SearchData.SearchedText)
            {
                Reset();
                if (_searchText == string.Empty)
                {
                    return;
                }
                AppManager.Instance.SearchData.SendSearchRequest(_searchText, 0, 15, SearchType.Goods, StopGetMoreLoad);
                page = 1;
            }
            UpdateHasMore();
            _cachedView.scrollView.CallBackAfterRecvGetMoreData();
        }

        private void SendSearchNewRequest()
        {
            // Clears old results and scroll position before requesting page 0, so the next
            // get-more asks for page 1.
            _cachedView.scrollView.ResetPosition();
            AppManager.Instance.SearchData.ClearGoodsInfo();
            AppManager.Instance.SearchData.SendSearchRequest(_searchText, 0, 15, SearchType.Goods, RecieveDataCallBack);
            page = 1;
            CanSearchRequestAgain = false;
        }


        private void Reset()
        {
            _cachedView.scrollView.ResetPosition();
            // Clearing SearchData makes `UpdateCangpinItem` fall back to option goods.
            AppManager.Instance.SearchData.Clear();
            AppManager.Instance.SearchData.ClearGoodsInfo();
            UpdateCangpinItem();
        }

        private void RecieveDataCallBack()
        {
            UpdateHasMore();
            CanSearchRequestAgain = true;
            // If the text changed while page 0 was loading, the search is sent again with the
            // latest text.
            if (_searchText != AppManager.Instance.SearchData.SearchedText)
            {
                SendSearchNewRequest();
            }
        }

        private void Clear()
        {
            // Restores the placeholder label before emptying the input and resetting.
            _cachedView.searchInputText.GetComponentInChildren<UILabel>().text = "输入藏品名称、编号";
            _cachedView.searchInputText.value = string.Empty;
            Reset();
        }

        public override void AndroidReturnEvent()
        {
            // The Android back key behaves like a left swipe, which returns only while open.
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
