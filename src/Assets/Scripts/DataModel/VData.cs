/*
 * Holds the V item feed and a cache of single V articles, fed by server replies and by a JSON copy
 * kept in local storage. UpdateDongtaiList merges each page into _vList, sorts it by descending
 * id, saves it under "DONGTAILIST" and broadcasts an event chosen by the page direction. Requests
 * take their cursor from that order: the last item's id when asking for more, the first item's id
 * when asking how many are new. Single articles live in _articleDic, which only UpdateArticle
 * fills; GetArticleById reads it and sends a fetch on a miss.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace E
{
    [Serializable]
    public class VData : DataBase
    {
        public const int ARTICLE_NUM = 15;

        /// <summary>
        /// Sorted by id, highest first, after each non-empty page.
        /// </summary>
        List<EVItem> _vList =new List<EVItem>();
        /// <summary>
        /// Filled only by UpdateArticle, not by the feed pages.
        /// </summary>
        Dictionary<int , EVItem> _articleDic = new Dictionary<int , EVItem>();
        bool _hasMore = true;
        int _newNum = 0;


        public bool HasMore
        {
            get
            {
                return _hasMore;
            }
        }

        public int NewNum
        {
            get
            {
                return _newNum;
            }
        }

        #region Send

        public void SendAddDavArticle(string content)
        {
            HttpNetworkManager.Instance.SendAddDavArticle(content);
        }


        #endregion

        #region Update


        public void UpdateDongtaiList(PK_SC_VList msg)
        {
            // An Up page whose first item is non-null replaces the whole list; an empty Up page
            // keeps the old items.
            if (msg.upOrDown == EUpOrDown.Up && msg.list.Count > 0 && msg.list[0] != null)
            {
                _vList.Clear();
            }
            for (int i = 0; i < msg.list.Count; i++)
            {
                EVItem item = msg.list[i];

                bool isNew = true;
                for (int j = 0; j < _vList.Count; j++ )
                {
                    if (_vList[j].id == item.id)
                    {
                        isNew = false;
                        _vList[j].Copy(item);
                        break;
                    }
                }
                if (isNew)
                {
                    _vList.Add(item);
                }

                // Sorting and the HasMore update happen once, after the last item; an empty page
                // skips both, so HasMore keeps its old value. Example: holding [9, 7] and
                // receiving [7, 5] refreshes 7 in place, appends 5 and sorts to [9, 7, 5].
                if (i == msg.list.Count - 1)
                {
                    _vList.Sort(delegate(EVItem o1, EVItem o2)
                    {
                        return o2.id.CompareTo(o1.id);
                    });
                    _hasMore = msg.hasMore;
                }
            }
            // The whole list, not just this page, is written to the cache entry that InitData
            // reads back.
            String s = JsonMapper.ToJson(_vList);
            LocalCacheManager.SaveLocalInfo("DONGTAILIST", s);
            if (msg.upOrDown == EUpOrDown.Up)
            {
                Messenger.Broadcast("OnUpdateNewVList");
            }
            else
            {
                Messenger.Broadcast("OnUpdateVList");
            }
        }


        public void UpdateArticle(PK_SC_UpdateDavArticle msg)
        {

            // Retitles the article panel from the article's openType before storing and announcing
            // it.
            InformationManager.Instance.ChangeTitle(msg.Article.openType);
            if (_articleDic.ContainsKey(msg.Article.id))
            {
                _articleDic[msg.Article.id] = msg.Article;
            }
            else
            {
                _articleDic.Add(msg.Article.id, msg.Article);
            }
            Messenger<EVItem>.Broadcast("OnUpdateVArticle", msg.Article);
        }

        public void UpdateNewNum(PK_SC_IsHaveNewDavArticalMessage msg)
        {
            _newNum = msg.num;
            Messenger.Broadcast("OnIsHaveNewDaveMessageUpdate");
        }

        #endregion


        #region GET


        /// <summary>
        /// 获取更多v咨询文章
        /// </summary>
        public void SendGetMoreVList(Action action = null)
        {
            // Once a reply has reported no more items, further calls send nothing.
            if(!_hasMore)
            {
                return;
            }
            int aid = 0;
            if (_vList.Count > 0)
            {
                // Because the list is sorted descending, this is the lowest held id.
                EVItem item = _vList[_vList.Count - 1];
                aid = item.id;
            }
            /// 发送网络请求
            HttpNetworkManager.Instance.SendGetDavArticalListUp(aid, ARTICLE_NUM,action);
        }

        /// <summary>
        /// 获取最新Ｖ的信息
        /// </summary>
        public void SendGetNewestVList(Action action = null)
        {
            int aId = 0;
            /// 发送网络请求
            HttpNetworkManager.Instance.SendGetDavArticalListDown(aId, ARTICLE_NUM, action);
        }

        /// <summary>
        /// 获取新的V动态数量
        /// </summary>
        public void SendGetNewestVNum()
        {
                int aId=0;
                if (_vList.Count > 0)
                {
                    // The first item holds the highest id; 0 is sent when the list is empty.
                    aId = _vList[0].id;
                }
                /// 发送网络请求
                HttpNetworkManager.Instance.SendIsHaveMoreDavArticleRequest( aId);
        }

        public void SendCollectDav(int articleId)
        {
            HttpNetworkManager.Instance.SendCollectDavRequset(articleId);
        }
        public void SendUnCollectArticle(int articleId)
        {
            HttpNetworkManager.Instance.SendUnCollectDavRequset(articleId);
        }



        #endregion

        public List<EVItem> GetVItemList()
        {
            return _vList;
        }

        public EVItem GetArticleById(int articleId)
        {
            EVItem article;
            // A hit also retitles the article panel; a miss sends a fetch and returns null, and
            // the article is only found here after UpdateArticle has stored it.
            if (_articleDic.TryGetValue(articleId, out article))
            {
                InformationManager.Instance.ChangeTitle(article.openType);
                return article;
            }
            HttpNetworkManager.Instance.SendGetDavArticle(articleId);
            return null;
        }

        public void InitData()
        {
            string s = LocalCacheManager.GetLocalInfo("DONGTAILIST");
            // An empty cache leaves the current list as it is.
            if (!string.IsNullOrEmpty(s))
            {
                List<EVItem> list = JsonMapper.ToObject<List<EVItem>>(s);
                _vList = list;
            }
        }

        public override void Clear()
        {
        }
    }
}
