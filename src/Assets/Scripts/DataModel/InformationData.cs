/*
 * Keeps a client-side cache of articles and article lists. Tag/type lists are grouped by tag and
 * then type; goods lists are keyed by goods id, full articles by id, and there is one investment
 * list and one data-collection list. The request methods call HttpNetworkManager and use the last
 * cached item's Id as the paging cursor, with 0 meaning the newest page. The Update methods take
 * server messages, merge them into these caches and broadcast a Messenger event. Tag/type lists
 * and the data-collection list are saved to LocalCacheManager as JSON, and InitData reads them
 * back into the same structures.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

namespace E
{
    [Serializable]
    public class InformationData : DataBase
    {
        /// <summary>
        /// Page size sent with every tag/type list request; SaveInformationData also uses it as a
        /// limit on how many lists it counts.
        /// </summary>
        public const int ARTICLE_NUM = 15;
        /// <summary>
        /// Only set by UpdateNewNum from the server's count.
        /// </summary>
        private int _newInformationNum = 0;
        /// <summary>
        /// 公司公告id，key为tag资讯信息分类id，value为资讯类型和资讯列表的键值对
        /// </summary>
        Dictionary<int, Dictionary<EInformationType,List<EArticleItem>>> _articleItemDic = new Dictionary<int, Dictionary<EInformationType,List<EArticleItem>>>();
        /// <summary>
        /// 商品资讯
        /// </summary>
        Dictionary<int, List<EArticleItem>> _goodsInfoDic = new Dictionary<int, List<EArticleItem>>();
        /// <summary>
        /// Full articles keyed by articleid; UpdateArticle fills it and GetArticleById reads it.
        /// </summary>
        Dictionary<int, EArticle> _articleDic = new Dictionary<int, EArticle>();
        /// <summary>
        /// Item count of the most recent UpdateArticleList message, read by IsNoMore; it starts at
        /// 0, so IsNoMore returns true before any list has arrived.
        /// </summary>
        int num = 0;
        /// <summary>
        /// hasMore flags keyed by tag (Dzpid) only, so every type under one tag shares one flag;
        /// GetHasMore returns true for a tag not seen yet.
        /// </summary>
        Dictionary<int, bool> _hasMoreDic = new Dictionary<int, bool>();
        List<EArticleItem> _investmentList = new List<EArticleItem>();
        List<EArticleItem> _dataCollection = new List<EArticleItem>();
        /// <summary>
        /// Holds whatever DataCollectionRange handed out last.
        /// </summary>
        List<EArticleItem> _dataCollectionRange = new List<EArticleItem>();
        /// <summary>
        /// Starts true so paging is allowed before the first response sets it.
        /// </summary>
        bool _dataCollectionMore = true;
        /// <summary>
        /// _content, _vImageUrl and _title come from the last UpdateArticleContent, so only one
        /// article's body is held at a time.
        /// </summary>
        string _content;
        string _vImageUrl;
        string _title;
        bool _investmentHasMore = true;

        public int NewInformationNum
        {
            get
            {
                return _newInformationNum;
            }
        }
        public void UpdateArticle(PK_SC_UpdateArticle msg)
        {
            InformationManager.Instance.ChangeArticleTitle(msg.Article.topic);
            if (_articleDic.ContainsKey(msg.Article.articleid))
            {
                _articleDic[msg.Article.articleid] = msg.Article;
            }
            else
            {
                _articleDic.Add(msg.Article.articleid, msg.Article);
            }

            Messenger<EArticle>.Broadcast("OnUpdateInformationArticle", msg.Article);
        }

        /// <summary>
        /// Never returns null: getArticleItemList creates a missing entry, and the list returned is
        /// the live cached one.
        /// </summary>
        public List<EArticleItem> GetArticleItemList(int tag, EInformationType type)
        {
            return getArticleItemList(tag, type);
        }

        public List<EArticleItem> GetGoodsArticleItemList(int goodsid)
        {
            // Returns the stored list itself; an unknown goods id gets a fresh empty list that is
            // not stored.
            if (_goodsInfoDic.ContainsKey(goodsid))
            {
                return _goodsInfoDic[goodsid];
            }
            return new List<EArticleItem>();

        }

        public bool GetHasMore(int tag)
        {
            if (_hasMoreDic.ContainsKey(tag))
            {
                return _hasMoreDic[tag];
            }
            return true;
        }

        public List<EArticleItem> InvestmentList
        {
            get
            {
                return _investmentList;
            }
        }

        public List<EArticleItem> DataCollection
        {
            get
            {
                return _dataCollection;
            }
        }

        public List<EArticleItem> DataCollectionRange
        {
            get
            {
                // With more than 3 items this is a new list of the first 3; otherwise it is the
                // same object as _dataCollection, so later changes show through it. For example, 5
                // items give a copy of items 0 to 2, and 2 items give the collection itself.
                _dataCollectionRange = _dataCollection.Count > 3 ? _dataCollection.GetRange(0, 3) : _dataCollection;
                return _dataCollectionRange;
            }
        }

        public bool DataCollectionMore
        {
            get
            {
                return _dataCollectionMore;
            }
        }

        public bool InvestmentHasMore
        {
            get
            {
                return _investmentHasMore;
            }
        }

        public string Content
        {
            get
            {
                return _content;
            }
        }
        public string VImageurl
        {
            get
            {
                return _vImageUrl;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }


        // 获取最新的资讯信息
        public void GetNewInvestmentReferenceList(int id,int num,Action action = null)
        {
            // Cleared first because UpdateInvestmentReferenceList only appends, so the new page
            // starts from an empty list.
            _investmentList.Clear();
            HttpNetworkManager.Instance.SendGetInvestmentReferenceRequest(id, num, action);
        }

        public void GetMoreInvestmentReferenceList(int id, int num,Action action = null)
        {
            if (_investmentList.Count > 0)
            {
                int articleId = 0;
                // The last item's Id is the cursor for the next page; with an empty list nothing
                // is sent and action is never passed on.
                articleId = _investmentList[_investmentList.Count - 1].Id;
                HttpNetworkManager.Instance.SendGetInvestmentReferenceRequest(articleId, num, action);
            }
        }

        // 获取更多资讯信息
        public void GetMoreArticleItemList(int tag, EInformationType type, Action action = null)
        {
            List<EArticleItem> list = getArticleItemList(tag, type);
            if (list.Count > 0)
            {
                // The list is kept sorted newest first, so the last item is the oldest and its Id
                // is the cursor for the next page.
                EArticleItem item = list[list.Count - 1];
                HttpNetworkManager.Instance.SendGetInformationArticleListRequest(tag, (int)type, ARTICLE_NUM, item.Id, action);
            }

        }

        // 获取最新的资讯信息
        public void GetNewArticlesList(int tag, EInformationType type, Action action = null)
        {
            // Cursor 0 asks for the newest page.
            HttpNetworkManager.Instance.SendGetNewArticleListRequest(tag, (int)type, ARTICLE_NUM, 0, action);
        }

        public void GetIsHaveMoreNewArticlesList(EInformationType type)
        {
        }

        public void UpdateComment()
        {

        }
       
        private void SaveInformationData()
        {
            List<EArticleItem> list = new List<EArticleItem>();
            // Counts lists, not articles: each list raises num by one before it is added.
            int num = 0;
            foreach (Dictionary<EInformationType, List<EArticleItem>> dic in _articleItemDic.Values)
            {
                foreach (List<EArticleItem> values in dic.Values)
                {
                    num++;
                    // The break leaves only the inner loop, but num keeps rising, so once it
                    // reaches 15 every later list is skipped; with ARTICLE_NUM 15, at most 14
                    // lists are saved.
                    if (num >= ARTICLE_NUM)
                    {
                        break;
                    }
                    list.AddRange(values);
                }
            }
            // Only the items are written; grouping and hasMore flags are not, and InitData
            // rebuilds the groups from each item's Dzpid and Articleclassify.
            string s = JsonMapper.ToJson(list);
            LocalCacheManager.SaveLocalInfo("INFORMATIONLIST", s);
        }


        public void InitData()
        {
            // The key must match the one UpdateDataCollection saves under.
            string s_collection = LocalCacheManager.GetLocalInfo("DATACOLOTECTION");
            if (!string.IsNullOrEmpty(s_collection))
            {
                List<EArticleItem> list_collection = JsonMapper.ToObject<List<EArticleItem>>(s_collection);
                // Replaces the list object, so a reference taken earlier from DataCollection still
                // points to the old list.
                _dataCollection = list_collection;
            }
            string s = LocalCacheManager.GetLocalInfo("INFORMATIONLIST");
            if (!string.IsNullOrEmpty(s))
            {
                List<EArticleItem> list = JsonMapper.ToObject<List<EArticleItem>>(s);
                for (int i = 0; i < list.Count; i++)
                {
                    EArticleItem item = list[i];
                    List<EArticleItem> articleItemList = getArticleItemList(item.Dzpid,(EInformationType)item.Articleclassify);
                    bool isNew = true;
                    // Matching on Id means an item loaded twice updates the existing entry through
                    // Copy instead of being added again.
                    for (int j =0;j<articleItemList.Count;j++)
                    {
                        if (articleItemList[j].Id == item.Id)
                        {
                            isNew = false;
                            articleItemList[j].Copy(item);
                            break;
                        }
                    }
                    if (isNew)
                    {
                        articleItemList.Add(item);
                        // Re-sorted newest first (descending Pubdate) after each added item, so
                        // the last element stays the oldest and can serve as the paging cursor.
                        articleItemList.Sort(delegate(EArticleItem o1, EArticleItem o2)
                        {
                            return o2.Pubdate.CompareTo(o1.Pubdate);
                        });
                    }
                }
                
            }
        }


        public void UpdateArticleList(PK_SC_ArticlesList msg)
        {
            // Kept for IsNoMore; an empty page sets it to 0.
            num = msg.list.Count;
            // Up is a refresh: only the group of the first item is cleared before merging, and
            // items of other groups in the same message are merged without clearing.
            if (msg.upOrDown == EUpOrDown.Up && msg.list.Count > 0 && msg.list[0] != null)
            {
                List<EArticleItem> list = getArticleItemList(msg.list[0].Dzpid,(EInformationType)msg.list[0].Articleclassify);
                list.Clear();
            }
            for (int i = 0; i < msg.list.Count; i++)
            {
                EArticleItem item = msg.list[i];

                List<EArticleItem> articleItemList = getArticleItemList(item.Dzpid, (EInformationType)item.Articleclassify);
                bool isNew = true;
                for (int j = 0; j < articleItemList.Count; j++)
                {
                    if (articleItemList[j].Id == item.Id)
                    {
                        isNew = false;
                        articleItemList[j].Copy(item);
                        break;
                    }
                }
                if (isNew)
                {
                    articleItemList.Add(item);
                }

                // Sorting and the hasMore update run once, for the group and tag of the last item
                // in the message.
                if (i == msg.list.Count - 1)
                {
                    articleItemList.Sort(delegate(EArticleItem o1, EArticleItem o2)
                    {
                        return o2.Pubdate.CompareTo(o1.Pubdate);
                    });
                    if (_hasMoreDic.ContainsKey(item.Dzpid))
                    {
                        _hasMoreDic[item.Dzpid] = msg.hasMore;
                    }
                    else
                    {
                        _hasMoreDic.Add(item.Dzpid, msg.hasMore);
                    }
                }
            }
            // Persisted after each merge, so the local cache follows every page received.
            SaveInformationData();
            // A refresh and a load-more page raise different events.
            if (msg.upOrDown == EUpOrDown.Up)
            {
                Messenger.Broadcast("OnUpdateNewInformationArticleList");
            }
            else
            {
                Messenger.Broadcast("OnUpdateInformationArticleList");
            }
        }

        public void UpdateDataCollection(PK_SC_DataCollection msg)
        {
            // Taken straight from the message, even if the list is empty.
            _dataCollectionMore = msg.hasMore;
            for (int i = 0; i < msg.list.Count; i++)
            {
                bool isNew = true;
                // Matched by Id; new items are appended unsorted, so the last one is the cursor
                // SendDataCollectionRequest uses.
                for (int j = 0; j < _dataCollection.Count;j++ )
                {
                    if (_dataCollection[j].Id == msg.list[i].Id)
                    {
                        isNew = false;
                        _dataCollection[j].Copy(msg.list[i]);
                        break;
                    }
                }
                if (isNew)
                {
                    _dataCollection.Add(msg.list[i]);
                }
            }
            string s = JsonMapper.ToJson(_dataCollection);
            LocalCacheManager.SaveLocalInfo("DATACOLOTECTION", s);
            Messenger.Broadcast("UpdateDataCollectionPanel");
        }

        
        public void UpdateArticleContent(PK_SC_GetArticleContent msg)
        {
            _content = msg.content;
            _vImageUrl = msg.url;
            _title = msg.title;
        }

        public void UpdateInvestmentReferenceList(PK_SC_GetInvestmentReference msg)
        {
            _investmentHasMore = msg.hasMore;
            // Appends without an Id check; GetNewInvestmentReferenceList clears the list first so
            // a refresh does not duplicate items.
            for (int i =0;i<msg.list.Count;i++)
            {
                _investmentList.Add(msg.list[i]);
            }
            Messenger.Broadcast("OnUpdateInvestmentReference");
        }

        public bool IsNoMore()
        {
            if (num == 0)
            {
                return true;
            }
            return false;
        }

        public void UpdateNewNum(PK_SC_IsHaveNewArticalMessage msg)
        {
            _newInformationNum = msg.num;
            Messenger.Broadcast("OnIsHaveNewArticalMessageUpdate");
        }

        public void UpdateGoodsInformation(PK_SC_GetGoodsInformation msg)
        {
            // Stores the message's list object, so the sort below still orders the stored entry.
            if (!_goodsInfoDic.ContainsKey(msg.goodsid))
            {
                _goodsInfoDic.Add(msg.goodsid, msg.list);
            }
            else
            {
                _goodsInfoDic[msg.goodsid] = msg.list;
            }
            msg.list.Sort(delegate(EArticleItem o1, EArticleItem o2)
            {
                return o2.Pubdate.CompareTo(o1.Pubdate);
            });
            Messenger.Broadcast("OnUpdateGoodsInformationList");

        }

        public EArticle GetArticleById(int articleId)
        {
            EArticle article;
            // A cache hit also updates the shown title. A miss sends a request and returns null,
            // and UpdateArticle later stores the article and broadcasts
            // OnUpdateInformationArticle.
            if (_articleDic.TryGetValue(articleId, out article))
            {
                InformationManager.Instance.ChangeArticleTitle(article.topic);
                return article;
            }
            HttpNetworkManager.Instance.SendGetInformationArticleRequest(articleId);
            return null;
        }

        public void SendCollectArticle(int articleId)
        {
            HttpNetworkManager.Instance.SendCollectArticleRequset(articleId);
        }

        public void SendUnCollectArticle(int articleId)
        {
            HttpNetworkManager.Instance.SendUnCollectArticleRequset(articleId);
        }

        public void SendNewDataCollectionRequest(int num,Action action = null)
        {
            // Cleared so the reply, merged by UpdateDataCollection, starts fresh from cursor 0.
            _dataCollection.Clear();
            HttpNetworkManager.Instance.SendDataCollectionRequest(0, num,action);
        }


        public void SendDataCollectionRequest(int num, Action action = null)
        {
            // With nothing cached there is no cursor, so nothing is sent and action is never
            // passed on.
            if (_dataCollection.Count == 0)
            {
                return;
            }
            int id = _dataCollection[_dataCollection.Count - 1].Id;
            HttpNetworkManager.Instance.SendDataCollectionRequest(id,num, action);
        }

        private List<EArticleItem> getArticleItemList(int tag, EInformationType type)
        {
            // Creates both levels on demand, so every caller gets a list it can change and that
            // stays in the cache.
            if (!_articleItemDic.ContainsKey(tag))
            {
                _articleItemDic.Add(tag, new Dictionary<EInformationType, List<EArticleItem>>());
            }
            Dictionary<EInformationType, List<EArticleItem>> dic = _articleItemDic[tag];
            if (!dic.ContainsKey(type))
            {
                dic.Add(type, new List<EArticleItem>());
            }
            return _articleItemDic[tag][type];
        }

        public override void Clear()
        {
        }
    }
    
}
