/*
 * Drives the search home panel. Typing sends a small preview search: 4 results per section across
 * all types in IndexSearch mode, or bar posts otherwise. When the "OnUpdateSearchInformation"
 * event fires, the sections are laid out top to bottom: goods or bar posts, then users in a
 * horizontal row, then articles, then a closing header. canSearchAgain throttles sends and is set
 * again by the response callback or by a 5-second timer. A static Instance lets other panels, such
 * as the more-goods list, read SearchText and the page size num.
 */
using System;
using System.Collections.Generic;


    using UnityEngine;
namespace E
{
    [UICtrlBase]
    public class UICtrlSearchPanel : UICtrlViewRelateBase<UIViewSearchPanel>
    {
        /// <summary>
        /// Chooses between the all-types mode and the bar mode, both for the request type and for
        /// which headers and sections are shown.
        /// </summary>
        public bool IndexSearch
        {
            get { return _indexSearch; }
            set { _indexSearch = value; }
        }
        /// <summary>
        /// Page size used by the more-goods panel's requests.
        /// </summary>
        public static int num = 15;
        private const int shouyeNum = 4;

        /// <summary>
        /// Seconds after which Update allows searching again, even if no response has arrived.
        /// </summary>
        private float SEARCHTIMER = 5;

        private float timer;
        private static UICtrlSearchPanel _instance;
        private string _searchText;
        private UIItemPool<UICtrlSearchArticleItem> _announcementItemPool = new UIItemPool<UICtrlSearchArticleItem>();
        private UIItemPool<UICtrlSearchGoodsItem> goodsItemPool = new UIItemPool<UICtrlSearchGoodsItem>();
        private UIItemPool<UICtrlSearchUserItem> userItemPool = new UIItemPool<UICtrlSearchUserItem>();
        private UIItemPool<UICtrlItemBarPosts> barPostsPool = new UIItemPool<UICtrlItemBarPosts>();

        private bool canSearchAgain = true;

        private bool _indexSearch = true;

        public static UICtrlSearchPanel Instance
        {
            get
            {
                // Caches the panel once GUIManager returns it. A null result is not cached, so the
                // lookup is tried again on the next access.
                var inst = _instance ?? GUIManager.Instance.GetUI<UICtrlSearchPanel>();
                _instance = inst;
                return inst;
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
        }

        public override void Awake()
        {
            base.Awake();
            // 搜索数据响应
            AddListener("OnUpdateSearchInformation", UpdateSearchContent);
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Init()
        {
            if(!base.Init()) {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            // Clears results and shared search data before every open.
            Reset();
            return base.Open(value, ignoreAnim);
        }
        public override void Destroy() {
            base.Destroy();
        }

        public override bool Close(bool ignoreAnim)
        {
            return base.Close(ignoreAnim);
        }

        public override void Update()
        {
            base.Update();
            // The timer is not reset when a request is sent, so searching can be allowed again at
            // any point up to 5 seconds after a send.
            timer += Time.deltaTime;
            if(timer > SEARCHTIMER) {
                timer = 0;
                canSearchAgain = true;
            }
        }

        private void UpdateSearchContent()
        {
            _cachedView.bg.SetActive(false);
            _cachedView.Barbg.SetActive(false);
            // Layout cursor that moves down as each section is placed. With 3 goods: the header is
            // at 478, the rows at 450, 358 and 266, and the user header at 118. With users
            // present, the article header is at -172. With 2 articles, their rows are at -260 and
            // -379, and the closing header is at -498.
            int startY = 478;

            //-----------------------商品展示

            _cachedView.goodsTop.localPosition = new Vector3(_cachedView.goodsTop.localPosition.x, startY);
            _cachedView.goodsTop.gameObject.SetActive(_indexSearch);
            _cachedView.barTop.localPosition = new Vector3(_cachedView.barTop.localPosition.x, startY);
            _cachedView.barTop.gameObject.SetActive(!_indexSearch);
            if (_indexSearch) {

                // 商品
                List<GoodsMarketInfo> goodsInfo = AppManager.Instance.SearchData.GetShowGoodsList();
                if (goodsInfo.Count <= 0) {
                    _cachedView.noneGoods.SetActive(true);
                    _cachedView.moreGoods.SetActive(false);
                    if (_cachedView.goodsTop.GetComponent<SearchMoreGoodsClick>() != null) {
                        UnityEngine.GameObject.Destroy(_cachedView.goodsTop.GetComponent<SearchMoreGoodsClick>());
                    }
                    goodsItemPool.SetActive(false);
                    // With no results, the cursor skips a fixed gap for the empty placeholder.
                    startY -= 126;
                }
                else {
                    startY -= 28;
                    _cachedView.noneGoods.SetActive(false);
                    _cachedView.moreGoods.SetActive(true);
                    // The click component on the header is added only when there are results, so
                    // the header opens the full list only when something exists to show.
                    if (_cachedView.goodsTop.GetComponent<SearchMoreGoodsClick>() == null) {
                        _cachedView.goodsTop.gameObject.AddComponent<SearchMoreGoodsClick>();
                    }
                    int goodsCount = 0;
                    goodsItemPool.SetActive(false);
                    for (; goodsCount < goodsInfo.Count; goodsCount++) {
                        var item = goodsItemPool.GetItem(goodsCount, _cachedView.itemParent, new Vector3(-360, startY));
                        item.Data = goodsInfo[goodsCount];
                        item.UITrans.gameObject.SetActive(true);
                        startY -= 92;
                    }
                }

            }
            else {

                //-----贴吧
                List<BarPostsInfo> barPostsInfo = AppManager.Instance.SearchData.GetShowBarPostsList();
                // Bar mode follows the same pattern as goods, with 94 units per row and x = 0.
                if (barPostsInfo.Count <= 0) {
                    _cachedView.nonebar.SetActive(true);
                    _cachedView.morebar.SetActive(false);
                    if (_cachedView.barTop.GetComponent<SearchMoreGoodsClick>() != null) {
                        UnityEngine.GameObject.Destroy(_cachedView.goodsTop.GetComponent<SearchMoreGoodsClick>());
                    }
                    barPostsPool.SetActive(false);
                    startY -= 126;
                }
                else {
                    startY -= 28;
                    _cachedView.nonebar.SetActive(false);
                    _cachedView.morebar.SetActive(true);
                    int barCount = 0;
                    barPostsPool.SetActive(false);
                    for (; barCount < barPostsInfo.Count; barCount++) {
                        var item = barPostsPool.GetItem(barCount, _cachedView.itemParent, new Vector3(0, startY));
                        item.Data = barPostsInfo[barCount];
                        item.UITrans.gameObject.SetActive(true);
                        startY -= 94;
                    }
                }
            }


            // 会员展示
            startY -= 56;
            _cachedView.userTop.localPosition = new Vector3(_cachedView.userTop.localPosition.x, startY);
            _cachedView.userTop.gameObject.SetActive(true);
            List<UserInfo> userListInfo = AppManager.Instance.SearchData.GetShowUserList();
            if(userListInfo.Count<=0) {
                _cachedView.noneUser.SetActive(true);
                _cachedView.moreUser.SetActive(false);
                _cachedView.userRoot.gameObject.SetActive(false);
                if (_cachedView.userTop.GetComponent<SearchMoreUserClick>() != null) {
                    UnityEngine.GameObject.Destroy(_cachedView.userTop.GetComponent<SearchMoreUserClick>());
                }
                userItemPool.SetActive(false);
                startY -= 182;
            }
            else {
                _cachedView.noneUser.SetActive(false);
                _cachedView.moreUser.SetActive(true);
                _cachedView.userRoot.gameObject.SetActive(true);
                if (_cachedView.userTop.GetComponent<SearchMoreUserClick>() == null) {
                    _cachedView.userTop.gameObject.AddComponent<SearchMoreUserClick>();
                }
                int userCount = 0;
                userItemPool.SetActive(false);
                for(;userCount < userListInfo.Count; userCount++) {
                    // User entries run across a row, each 180 apart from x = 90: 90, 270, 450 and
                    // so on.
                    var item = userItemPool.GetItem(userCount, _cachedView.userRoot, new Vector3(userCount * 180 + 90, 0));
                    item.Data = userListInfo[userCount];
                    item.UITrans.gameObject.SetActive(true);
                }
                startY -= 290;
            }

            //------------公告帖子展示
            _cachedView.articleTop.localPosition = new Vector3(_cachedView.articleTop.localPosition.x, startY);
            _cachedView.articleTop.gameObject.SetActive(_indexSearch);
            _cachedView.tieziTop.localPosition = new Vector3(_cachedView.tieziTop.localPosition.x, startY);
            _cachedView.tieziTop.gameObject.SetActive(!_indexSearch);

            List<SearchArticleItem> gonggaoInfo = AppManager.Instance.SearchData.GetShowGonggaoList();
            // With no articles, the placeholders for both article and post headers are shown,
            // since only one header is visible at a time.
            if(gonggaoInfo.Count<=0) {
                _cachedView.noneArticle.SetActive(true);
                _cachedView.moreArticle.SetActive(false);
                
                _cachedView.nonetiezi.SetActive(true);
                _cachedView.moretiezi.SetActive(false);
                if (_cachedView.articleTop.GetComponent<SearchMoreArticleClick>() != null) {
                    UnityEngine.GameObject.Destroy(_cachedView.articleTop.GetComponent<SearchMoreArticleClick>());
                }
                _announcementItemPool.SetActive(false);
                startY -= 184;
            }
            else {
                startY -= 88;
                _cachedView.noneArticle.SetActive(false);
                _cachedView.moreArticle.SetActive(true);
                _cachedView.nonetiezi.SetActive(false);
                _cachedView.moretiezi.SetActive(true);
                if (_cachedView.articleTop.GetComponent<SearchMoreArticleClick>() == null) {
                    _cachedView.articleTop.gameObject.AddComponent<SearchMoreArticleClick>();
                }
                int articleCount = 0;
                _announcementItemPool.SetActive(false);
                for (; articleCount < gonggaoInfo.Count; articleCount++) {
                    var item = _announcementItemPool.GetItem(articleCount, _cachedView.itemParent, new Vector3(0, startY));
                    if (articleCount < gonggaoInfo.Count) {
                        item.Data = gonggaoInfo[articleCount];
                        item.UITrans.gameObject.SetActive(true);
                    }
                    else {
                        item.Data = null;
                    }

                    startY -= 119;
                }
            }

            // The closing header appears only in IndexSearch mode and sits where the cursor ends.
            _cachedView.dongtaiTop.localPosition = new Vector3(_cachedView.dongtaiTop.localPosition.x, startY);
            _cachedView.dongtaiTop.gameObject.SetActive(_indexSearch);
        }

        public void OnSearchTextChange()
        {
            // Spaces are removed before searching, so "a b" searches "ab". Clearing the box resets
            // the panel. Text typed while throttled is not lost, because RecieveDataCallBack sends
            // it once the response arrives.
            _searchText = _cachedView.searchInput.value.Replace(" ", string.Empty);
            if (canSearchAgain && _searchText != string.Empty) {
                SendSearchRequest();
            }
            else if(_searchText == string.Empty) {
                Reset();
            }
        }

        private void RecieveDataCallBack()
        {
            canSearchAgain = true;
            // If the text changed while the request was in flight, searches again with the latest
            // text.
            if(_searchText!=AppManager.Instance.SearchData.SearchedText) {
                SendSearchRequest();
            }
        }

        private void SendSearchRequest()
        {
            // Preview requests always use page 0 and 4 results.
            if(_indexSearch) {
                AppManager.Instance.SearchData.SendSearchRequest(_searchText, 0, 4, SearchType.SearchAll, RecieveDataCallBack);
            }
            else {
                AppManager.Instance.SearchData.SendSearchRequest(_searchText, 0, 4, SearchType.Bar, RecieveDataCallBack);
            }
            canSearchAgain = false;
        }

        public void OnReturnClickHandler()
        {
            Clear();
            GUIFrontUIManager.Instance.CloseUI<UICtrlSearchPanel>();
            
        }

        /// <summary>
        /// Matches single characters, not the whole phrase. With the searched text "ab", the text
        /// "cab" leaves c plain and wraps a and b in color tags closed by "[-]". The result is
        /// prefixed with a base color tag.
        /// </summary>
        public string ChangeSearchTextColor(string text)
        {
            char[] searchChar = AppManager.Instance.SearchData.SearchedText.ToCharArray();
            string result = string.Empty;
            for(int i = 0; i < text.Length; i++) {
                result += Array.IndexOf(searchChar, text[i]) >= 0 ? "[ff0000]" + text[i] + "[-]" : text[i].ToString();
            }
            return "[858585]"+result;

        }

        public void OnSearchBar()
        {
            // The more-results panels open only when the preview found something.
            if(AppManager.Instance.SearchData.GetShowBarPostsList().Count>0) {
                GUIFrontUIManager.Instance.OpenUI<UICtrlMoreBarPostsPanel>();
            }
        }

        public void OnSearchTiezi()
        {
            if(AppManager.Instance.SearchData.GetShowGonggaoList().Count>0) {
                GUIFrontUIManager.Instance.OpenUI<UICtrlMoreArticlePanel>();
            }
        }

        private void Clear()
        {
            // Restores the input's placeholder label, then empties the value and resets the
            // results.
            _cachedView.searchInput.GetComponentInChildren<UILabel>().text = "搜索";
            _cachedView.searchInput.value = string.Empty;
            Reset();
        }

        /// <summary>
        /// Shows the background for the current mode, hides every section header and pooled row,
        /// and clears the shared search data.
        /// </summary>
        private void Reset()
        {
            _cachedView.bg.SetActive(_indexSearch);
            _cachedView.Barbg.SetActive(!_indexSearch);
            _cachedView.goodsTop.gameObject.SetActive(false);
            _cachedView.userTop.gameObject.SetActive(false);
            _cachedView.articleTop.gameObject.SetActive(false);
            _cachedView.dongtaiTop.gameObject.SetActive(false);
            _cachedView.barTop.gameObject.SetActive(false);
            _cachedView.tieziTop.gameObject.SetActive(false);
            _announcementItemPool.SetActive(false);
            goodsItemPool.SetActive(false);
            userItemPool.SetActive(false);
            barPostsPool.SetActive(false);
            AppManager.Instance.SearchData.Clear();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Back and swipe clear the search and close the panel, but only while it is open.
            if(_isOpen) {
                OnReturnClickHandler();
            }
        }

    }
}
