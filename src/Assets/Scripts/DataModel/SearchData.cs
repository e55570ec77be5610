/*
 * Holds search results and their "more" flags. UpdateSearchList takes a search reply and branches
 * on its type. SearchAll and Bar replace the four home-page lists and set all five flags. Every
 * other handled type appends a page to its own list, sets its one flag and broadcasts a named
 * message. The Clear methods reset paged lists and flags, and Clear also drops the home-page
 * lists.
 */
using System;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// 搜索数据: 搜索首页展示的结果,以及各"更多"页面分页加载的结果
    /// </summary>
    [Serializable]
    public class SearchData : DataBase
    {
        /// <summary>
        /// 最近一次返回结果的搜索词
        /// </summary>
        public string SearchedText = string.Empty;

        /// <summary>
        /// Copied from each reply and reset to false by the matching Clear method.
        /// </summary>
        public bool GoodsMore;
        public bool BarsMore;
        public bool UserMore;
        public bool ArticleMore;
        public bool DongtaiMore;

        /// <summary>
        /// Pages are appended, so the matching Clear method must run before a new search text, or
        /// old and new results mix.
        /// </summary>
        public List<GoodsMarketInfo> SearchGoodsInfo = new List<GoodsMarketInfo>();
        public List<BarPostsInfo> SearchBarPostsInfo = new List<BarPostsInfo>();
        public List<UserInfo> SearchUser = new List<UserInfo>();
        public List<SearchArticleItem> SearchArticle = new List<SearchArticleItem>();
        public List<EDongtaiItem> SearchEDongtai = new List<EDongtaiItem>();

        /// <summary>
        /// Replaced by assignment with the reply's own lists. They are never copied or appended to.
        /// </summary>
        private List<GoodsMarketInfo> _showGoods = new List<GoodsMarketInfo>();
        private List<BarPostsInfo> _showBarPosts = new List<BarPostsInfo>();
        private List<UserInfo> _showUsers = new List<UserInfo>();
        private List<SearchArticleItem> _showGonggao = new List<SearchArticleItem>();

        #region 搜索首页展示

        /// <summary>
        /// Returns the stored list itself, so a caller that edits it changes this data.
        /// </summary>
        public List<GoodsMarketInfo> GetShowGoodsList()
        {
            return _showGoods;
        }

        public List<BarPostsInfo> GetShowBarPostsList()
        {
            return _showBarPosts;
        }

        public List<UserInfo> GetShowUserList()
        {
            return _showUsers;
        }

        public List<SearchArticleItem> GetShowGonggaoList()
        {
            return _showGonggao;
        }

        #endregion

        /// <summary>
        /// Only forwards the request. It does not clear earlier results.
        /// </summary>
        public void SendSearchRequest(string text, int page, int count, SearchType type, Action callback)
        {
            HttpNetworkManager.Instance.SendSearchRequest(text, page, count, type, callback);
        }

        public void UpdateSearchList(PK_SC_Search msg)
        {
            SearchedText = msg.searchedText;
            // 会员与吧登记到各自的数据,关注/取消关注的回包据此刷新搜索行
            msg.searchUserList = AppManager.Instance.OtherUserData.UpdateUserInfo(msg.searchUserList);
            msg.searchBarList = AppManager.Instance.BarPosysData.UpdateBarInfo(msg.searchBarList);
            switch (msg.type)
            {
                // Both types fill the home page. searchDongtaiList is not stored here, though
                // DongtaiMore is.
                case SearchType.SearchAll:
                case SearchType.Bar:
                    _showGoods = msg.searchgoodsList;
                    _showBarPosts = msg.searchBarList;
                    _showUsers = msg.searchUserList;
                    _showGonggao = msg.searchArticleList;
                    GoodsMore = msg.goodsMore;
                    BarsMore = msg.barMore;
                    UserMore = msg.userMore;
                    ArticleMore = msg.articleMore;
                    DongtaiMore = msg.dongtaiMore;
                    Messenger.Broadcast("OnUpdateSearchInformation");
                    break;
                case SearchType.Goods:
                    // Each page adds to the list: a first page of 10 and a second page of 10 give
                    // 20 entries.
                    SearchGoodsInfo.AddRange(msg.searchgoodsList);
                    GoodsMore = msg.goodsMore;
                    // 藏品搜索来自搜索的"更多藏品"页或模拟盈亏的自选搜索,只通知打开着的界面
                    if (IsOpen<UICtrlSearchMoreGoodsPanel>())
                    {
                        Messenger.Broadcast("OnUpdateSearchMoreGoods");
                    }
                    if (IsOpen<UICtrlSelfGoodsProfit>())
                    {
                        Messenger.Broadcast(ENotify.OnUpdateProfitSelfGoodsInfo);
                    }
                    break;
                case SearchType.User:
                    SearchUser.AddRange(msg.searchUserList);
                    UserMore = msg.userMore;
                    // Broadcast whether or not a listening panel is open, unlike the Goods case.
                    Messenger.Broadcast("OnUpdateSearchMoreUser");
                    break;
                // Both types append to the same SearchArticle list and share ArticleMore.
                case SearchType.EArticle:
                case SearchType.BarDongtai:
                    SearchArticle.AddRange(msg.searchArticleList);
                    ArticleMore = msg.articleMore;
                    Messenger.Broadcast("OnUpdateSearchMoreArticle");
                    break;
                case SearchType.BarPosts:
                    SearchBarPostsInfo.AddRange(msg.searchBarList);
                    BarsMore = msg.barMore;
                    Messenger.Broadcast("OnUpdateSearchMoreBar");
                    break;
                case SearchType.Dongtai:
                    SearchEDongtai.AddRange(msg.searchDongtaiList);
                    DongtaiMore = msg.dongtaiMore;
                    Messenger.Broadcast("OnUpdateSearchDongtai");
                    // There is no default case: any other type only updates SearchedText and the
                    // user and bar registrations.
                    break;
            }
        }

        #region 清理

        public void ClearGoodsInfo()
        {
            SearchGoodsInfo.Clear();
            GoodsMore = false;
        }

        public void ClearBarListInfo()
        {
            SearchBarPostsInfo.Clear();
            BarsMore = false;
        }

        public void ClearUserInfo()
        {
            SearchUser.Clear();
            UserMore = false;
        }

        public void ClearArticleInfo()
        {
            SearchArticle.Clear();
            ArticleMore = false;
        }

        public void ClearDongtaiInfo()
        {
            SearchEDongtai.Clear();
            DongtaiMore = false;
        }

        public override void Clear()
        {
            SearchedText = string.Empty;
            // New lists are assigned instead of clearing the old ones, so a list handed out
            // earlier, which may also belong to a reply, is left intact.
            _showGoods = new List<GoodsMarketInfo>();
            _showBarPosts = new List<BarPostsInfo>();
            _showUsers = new List<UserInfo>();
            _showGonggao = new List<SearchArticleItem>();
            ClearGoodsInfo();
            ClearBarListInfo();
            ClearUserInfo();
            ClearArticleInfo();
            ClearDongtaiInfo();
        }

        #endregion

        /// <summary>
        /// Returns false when GetUI has no controller of that type.
        /// </summary>
        private static bool IsOpen<T>() where T : UICtrlBase
        {
            T ctrl = GUIManager.Instance.GetUI<T>();
            return ctrl != null && ctrl.IsOpen;
        }
    }
}
