/*
 * Keeps client-side caches of feed items (EDongtaiItem) per feed type and per dzpid, along with
 * head-image lists (EDashangInfo), open-comment threads, "has more" paging flags and a locally
 * saved set of pinned ids per content type. Send methods forward to HttpNetworkManager; the paging
 * ones pass the types and ids already cached, plus the last id as a cursor. Server replies come
 * back through the Update methods. These merge entries into the cached lists by id (and type),
 * copying into existing objects so views keep valid references, and then broadcast Messenger
 * events. Some lists are written to and restored from LocalCacheManager as JSON. The pinned set
 * feeds a filter on the New feed once its refresh counter passes 8.
 */
namespace E
{
    using LitJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Per-session feed data. Lists handed out by the getters are the live cached lists, so changes
    /// callers make to them change the cache.
    /// </summary>
    [System.Serializable]
    public class DongtaiData : DataBase
    {
        /// <summary>
        /// Page size sent with every feed request, both for loading more and for refreshing to the
        /// newest items.
        /// </summary>
        public const int ARTICLE_NUM = 20;
        /// <summary>
        /// Set by OpenHeadImagePanel together with HeadImageType, right before it opens
        /// UICtrlHeadImagePanel.
        /// </summary>
        public int HeadImageId;
        public EContentType HeadImageType;
        /// <summary>
        /// Counts New-feed refreshes that cleared a dzp list. AddTopDongtaiInfo resets it to 0 when
        /// a new id is pinned. Once it exceeds 8, newly arriving items whose id is pinned for their
        /// type are no longer added.
        /// </summary>
        private int topFreshsenCount;
        public EDongtaiItem JHDongtaiItem;
        /// <summary>
        /// Set to true by any refresh reply (upOrDown). Only a reply for the User feed sets it back
        /// to false.
        /// </summary>
        public bool IsInSetUp;
        /// <summary>
        /// Feed lists keyed by feed type; AllDongtais flattens them.
        /// </summary>
        private Dictionary<EDongtaiType, List<EDongtaiItem>> _dongtaiDic = new Dictionary<EDongtaiType, List<EDongtaiItem>>();
        private Dictionary<BarPosts, List<BarPostsInfo>> _barPostsDic = new Dictionary<BarPosts, List<BarPostsInfo>>();
        /// <summary>
        /// Second cache of New-feed items, keyed by the reply's dzpid instead of by feed type.
        /// </summary>
        private Dictionary<int, List<EDongtaiItem>> _dzpDic = new Dictionary<int, List<EDongtaiItem>>();
        /// <summary>
        /// Open-comment threads, keyed by content type and then by item id.
        /// </summary>
        private Dictionary<EContentType, Dictionary<int, List<EDongtaiItem>>> _openCommentDic = new Dictionary<EContentType, Dictionary<int, List<EDongtaiItem>>>();
        private Dictionary<EContentType, Dictionary<int, bool>> _opencommenthasMoreDic = new Dictionary<EContentType, Dictionary<int, bool>>();
        /// <summary>
        /// Head-image lists, keyed by content type and then by item id. UpdateOneDongtai and
        /// UpdateHeadImage both fill them.
        /// </summary>
        private Dictionary<EContentType, Dictionary<int, List<EDashangInfo>>> _headDic = new Dictionary<EContentType, Dictionary<int, List<EDashangInfo>>>();
        private Dictionary<EContentType, Dictionary<int, bool>> _headhasMoreDic = new Dictionary<EContentType, Dictionary<int, bool>>();
        /// <summary>
        /// A missing key means "has more", so GetHasMore returns true for any feed that has not
        /// been loaded yet.
        /// </summary>
        private Dictionary<EDongtaiType, bool> _hasMoreDic = new Dictionary<EDongtaiType, bool>();
        private Dictionary<BarPosts, bool> _barPostsHasMoreDic = new Dictionary<BarPosts, bool>();
        /// <summary>
        /// Key is the EContentType cast to int; the value is the pinned ids for that type. Each
        /// list is saved under "TOPDONGTAIINFO" followed by the key.
        /// </summary>
        private Dictionary<int, List<int>> _topDongtaiDic = new Dictionary<int, List<int>>();
        private Dictionary<int, bool> _hasDzpMoreDic = new Dictionary<int, bool>();

        /// <summary>
        /// Builds a new list on every call by concatenating all feed lists in dictionary order. The
        /// items are the cached instances, so a match found here can be edited in place. An item
        /// cached under two feed types appears twice.
        /// </summary>
        public List<EDongtaiItem> AllDongtais
        {
            get
            {
                List<EDongtaiItem> all = new List<EDongtaiItem>();
                foreach (List<EDongtaiItem> ls in _dongtaiDic.Values)
                {
                    all.AddRange(ls);
                }
                return all;
            }
        }

        /// <summary>
        /// Defaults to true so the first load-more for an unseen feed is still attempted.
        /// </summary>
        public bool GetHasMore(EDongtaiType tag)
        {
            if (_hasMoreDic.ContainsKey(tag))
            {
                return _hasMoreDic[tag];
            }
            return true;
        }

        /// <summary>
        /// Same default as GetHasMore. Only this getter reads _barPostsHasMoreDic.
        /// </summary>
        public bool GetBarHasMore(BarPosts tag)
        {
            if (_barPostsHasMoreDic.ContainsKey(tag))
            {
                return _barPostsHasMoreDic[tag];
            }
            return true;
        }

        /// <summary>
        /// Paging flag for the dzp lists. It is written only by New-feed replies and defaults to
        /// true.
        /// </summary>
        public bool GetDzpHasMore(int tag)
        {
            if (_hasDzpMoreDic.ContainsKey(tag))
            {
                return _hasDzpMoreDic[tag];
            }
            return true;
        }

        /// <summary>
        /// Creates an empty list on first access, so callers always get a non-null, live list that
        /// later replies will fill.
        /// </summary>
        public List<EDongtaiItem> GetDongtaiListByType(EDongtaiType type)
        {
            if (!_dongtaiDic.ContainsKey(type))
            {
                _dongtaiDic.Add(type, new List<EDongtaiItem>());
            }
            return _dongtaiDic[type];
        }

        /// <summary>
        /// Keyed by dzpid, not by feed type, and lazily created like GetDongtaiListByType.
        /// </summary>
        public List<EDongtaiItem> GetDzpByType(int type)
        {
            if (!_dzpDic.ContainsKey(type))
            {
                _dzpDic.Add(type, new List<EDongtaiItem>());
            }
            return _dzpDic[type];
        }

        /// <summary>
        /// Searches every cached feed list first, then the search results held by SearchData. The
        /// first item matching both type and id wins; returns null when neither source has it.
        /// </summary>
        public EDongtaiItem GetDongtai(EContentType type, int id)
        {
            foreach (EDongtaiItem item in this.AllDongtais)
            {
                if ((item.type == type) && (item.id == id))
                {
                    return item;
                }
            }
            foreach (EDongtaiItem item2 in AppManager.Instance.SearchData.SearchEDongtai)
            {
                if ((item2.type == type) && (item2.id == id))
                {
                    return item2;
                }
            }
            return null;
        }

        /// <summary>
        /// Pins an id for a content type. A repeated id returns early and leaves the refresh
        /// counter alone. A new id resets the counter and saves the whole list for that type.
        /// </summary>
        public void AddTopDongtaiInfo(EContentType type, int id)
        {
            if (!_topDongtaiDic.ContainsKey((int)type))
            {
                _topDongtaiDic.Add((int)type, new List<int>());
            }
            if (_topDongtaiDic[(int)type].Contains(id))
            {
                return;
            }
            // Restarts the count: the New-feed filter only takes effect from the ninth clearing
            // refresh after this point, when the counter reaches 9.
            topFreshsenCount = 0;
            List<int> list = _topDongtaiDic[(int)type];
            list.Add(id);
            // The full list is serialized, for example ids 5 and 9 give "[5,9]", and it overwrites
            // the stored value for this type.
            string json = JsonMapper.ToJson(list);
            LocalCacheManager.SaveLocalInfo("TOPDONGTAIINFO" + ((int)type), json, false);
        }

        public void SendAddDavArticle(string content)
        {
            HttpNetworkManager.Instance.SendAddDavArticle(content);
        }

        /// <summary>
        /// Marks these five feed types as exhausted so GetHasMore reports false for them, then
        /// closes the loading tip UI.
        /// </summary>
        public void NoDongtai()
        {
            _hasMoreDic[EDongtaiType.New] = false;
            _hasMoreDic[EDongtaiType.Week] = false;
            _hasMoreDic[EDongtaiType.V] = false;
            _hasMoreDic[EDongtaiType.GuanZhu] = false;
            _hasMoreDic[EDongtaiType.SelfGoodComm] = false;
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }

        /// <summary>
        /// Applies a page of feed items. On a refresh with data it replaces the list; otherwise it
        /// merges and appends. It records hasMore, caches the V feed locally, and broadcasts an
        /// event chosen by feed type and by refresh versus load-more.
        /// </summary>
        public void UpdateDongtaiList(PK_SC_DongtaiList msg)
        {
            // A reply with no list is ignored entirely: neither the flags nor IsInSetUp change.
            if (msg.list == null)
            {
                return;
            }
            if (msg.upOrDown)
            {
                IsInSetUp = true;
            }
            if (!_dongtaiDic.ContainsKey(msg.type))
            {
                _dongtaiDic.Add(msg.type, new List<EDongtaiItem>());
            }
            List<EDongtaiItem> list = _dongtaiDic[msg.type];
            // The list is cleared only when a refresh has a non-null first item, so an empty
            // refresh keeps the old items on screen.
            if (msg.upOrDown && ((msg.list.Count > 0) && (msg.list[0] != null)))
            {
                list.Clear();
            }
            // hasMore is stored even when the page is empty, which is how an exhausted feed is
            // recorded.
            if (_hasMoreDic.ContainsKey(msg.type))
            {
                _hasMoreDic[msg.type] = msg.hasMore;
            }
            else
            {
                _hasMoreDic.Add(msg.type, msg.hasMore);
            }
            // For each incoming item, an existing entry with the same id and type is updated
            // through Copy, so references held elsewhere stay valid. Only unmatched items are
            // appended, which keeps duplicates out across pages.
            for (int i = 0; i < msg.list.Count; i++)
            {
                EDongtaiItem item = msg.list[i];
                bool flag = true;
                for (int j = 0; j < list.Count; j++)
                {
                    if ((list[j].id == item.id) && (list[j].type == item.type))
                    {
                        flag = false;
                        list[j].Copy(item);
                        break;
                    }
                }
                if (flag)
                {
                    list.Add(item);
                }
            }
            // User replies are cached but trigger no broadcast and no local save; IsInSetUp is
            // also cleared here.
            if (msg.type == EDongtaiType.User)
            {
                IsInSetUp = false;
                return;
            }
            else if (msg.type == EDongtaiType.V)
            {
                // The whole merged V list is saved as JSON. InitData reads this same key back for
                // the New, Week and V feeds.
                string json = JsonMapper.ToJson(list);
                LocalCacheManager.SaveLocalInfo("ANISICY", json, false);
            }
            // Refresh replies broadcast the "New…" event variants; load-more replies broadcast the
            // plain list event.
            if (msg.type == EDongtaiType.My)
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateMyNewDongtaiList");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateMyDongtaiList");
                }
            }
            else if (msg.type == EDongtaiType.GetComment)
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateNewGetCommentList");
                    AppManager.Instance.UserData.SendGetUserNoticeInfo();
                }
                else
                {
                    Messenger.Broadcast("OnUpdateGetCommentList");
                }
            }
            else if (msg.type == EDongtaiType.Tome)
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateNewRelatedTome");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateRelatedTome");
                }
            }
            else if (msg.type == EDongtaiType.MeLike)
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateNewMeLikeList");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateMeLikeiList");
                }
            }
            else if (((msg.type == EDongtaiType.Day) || (msg.type == EDongtaiType.Week)) || (msg.type == EDongtaiType.Month))
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateHotDongtaiList");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateHotDongtaiList");
                    Messenger.Broadcast("UpdateHotMoveDown");
                }
            }
            else if ((msg.type == EDongtaiType.GuanZhu) || (msg.type == EDongtaiType.SelfGoodComm))
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateGuanZhuDongtaiList");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateGuanZhuDongtaiList");
                    Messenger.Broadcast("UpdateGuangzhuMoveDown");
                }
            }
            else if (msg.type == EDongtaiType.New)
            {
                if (!_dzpDic.ContainsKey(msg.dzpid))
                {
                    _dzpDic.Add(msg.dzpid, new List<EDongtaiItem>());
                }
                List<EDongtaiItem> list2 = _dzpDic[msg.dzpid];
                // Each clearing refresh bumps topFreshsenCount, which drives the pinned filter
                // below.
                if (msg.upOrDown && ((msg.list.Count > 0) && (msg.list[0] != null)))
                {
                    list2.Clear();
                    this.topFreshsenCount++;
                }
                if (_hasDzpMoreDic.ContainsKey(msg.dzpid))
                {
                    _hasDzpMoreDic[msg.dzpid] = msg.hasMore;
                }
                else
                {
                    _hasDzpMoreDic.Add(msg.dzpid, msg.hasMore);
                }
                for (int m = 0; m < msg.list.Count; m++)
                {
                    EDongtaiItem item3 = msg.list[m];
                    bool flag2 = true;
                    for (int n = 0; n < list2.Count; n++)
                    {
                        if ((list2[n].id == item3.id) && (list2[n].type == item3.type))
                        {
                            flag2 = false;
                            list2[n].Copy(item3);
                            break;
                        }
                    }
                    if (flag2)
                    {
                        // Example: after nine clearing refreshes the counter is 9. A new item of
                        // type 3 with id 42 is then skipped when 42 is pinned for type 3. Types
                        // with no pinned entry are always added.
                        if (this.topFreshsenCount <= 8)
                        {
                            list2.Add(item3);
                        }
                        else if (_topDongtaiDic.ContainsKey((int)item3.type))
                        {
                            if (!_topDongtaiDic[(int)item3.type].Contains(item3.id))
                            {
                                list2.Add(item3);
                            }
                        }
                        else
                        {
                            list2.Add(item3);
                        }
                    }
                }
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateNewDongtaiList");
                    Messenger.Broadcast("OnUpdateAnalysisList");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateDongtaiList");
                    Messenger.Broadcast("UpdateMoveDown");
                }
            }
            else if ((msg.type == EDongtaiType.BarSquare) || (msg.type == EDongtaiType.HotPosts))
            {
                if (msg.upOrDown)
                {
                    Messenger.Broadcast("OnUpdateBarPostsNewDongtaiList");
                }
                else
                {
                    Messenger.Broadcast("OnUpdateBarPostsDongtaiList");
                    Messenger.Broadcast("UpdateBarPostsMoveDown");
                }
            }
            else if (msg.upOrDown)
            {
                Messenger.Broadcast("OnUpdateNewDongtaiList");
                Messenger.Broadcast("OnUpdateAnalysisList");
            }
            else
            {
                Messenger.Broadcast("OnUpdateDongtaiList");
                Messenger.Broadcast("UpdateMoveDown");
            }
        }

        /// <summary>
        /// Only the V feed is restored from local cache at start-up.
        /// </summary>
        public void InitDongtaiData()
        {
            this.InitData(EDongtaiType.V);
        }

        /// <summary>
        /// Restores a feed list from LocalCacheManager. Types without a case do nothing. A
        /// non-empty cached value replaces the list for that type outright.
        /// </summary>
        private void InitData(EDongtaiType type)
        {
            switch (type)
            {
                case EDongtaiType.None:
                case EDongtaiType.Day:
                case EDongtaiType.Month:
                case EDongtaiType.My:
                case EDongtaiType.GetComment:
                case EDongtaiType.MeLike:
                case EDongtaiType.User:
                    break;

                case EDongtaiType.New:
                {
                    string localInfo = LocalCacheManager.GetLocalInfo("ANISICY", false);
                    if (!string.IsNullOrEmpty(localInfo))
                    {
                        // Registers a LitJson importer so JSON integers can fill long fields while
                        // the items are read. The registration applies to JsonMapper globally.
                        JsonMapper.RegisterImporter<int, long>((value) => value);
                        List<EDongtaiItem> ls = JsonMapper.ToObject<List<EDongtaiItem>>(localInfo);
                        if (!_dongtaiDic.ContainsKey(type))
                        {
                            _dongtaiDic.Add(type, new List<EDongtaiItem>());
                        }
                        // This assignment swaps in a new list object. A list obtained earlier from
                        // GetDongtaiListByType is no longer the cached one after this.
                        _dongtaiDic[type] = ls;
                    }
                    break;
                }
                case EDongtaiType.Week:
                {
                    string str2 = LocalCacheManager.GetLocalInfo("ANISICY", false);
                    if (!string.IsNullOrEmpty(str2))
                    {
                        JsonMapper.RegisterImporter<int, long>((value) => value);
                        List<EDongtaiItem> list2 = JsonMapper.ToObject<List<EDongtaiItem>>(str2);
                        if (!_dongtaiDic.ContainsKey(type))
                        {
                            _dongtaiDic.Add(type, new List<EDongtaiItem>());
                        }
                        _dongtaiDic[type] = list2;
                    }
                    break;
                }
                // Reads a different cache key from the other cases.
                case EDongtaiType.GuanZhu:
                {
                    string str3 = LocalCacheManager.GetLocalInfo("GUANZHU", false);
                    if (!string.IsNullOrEmpty(str3))
                    {
                        JsonMapper.RegisterImporter<int, long>((value) => value);
                        List<EDongtaiItem> list3 = JsonMapper.ToObject<List<EDongtaiItem>>(str3);
                        if (!_dongtaiDic.ContainsKey(type))
                        {
                            _dongtaiDic.Add(type, new List<EDongtaiItem>());
                        }
                        _dongtaiDic[type] = list3;
                    }
                    break;
                }
                case EDongtaiType.V:
                {
                    string str4 = LocalCacheManager.GetLocalInfo("ANISICY", false);
                    if (!string.IsNullOrEmpty(str4))
                    {
                        JsonMapper.RegisterImporter<int, long>((value) => value);
                        List<EDongtaiItem> list4 = JsonMapper.ToObject<List<EDongtaiItem>>(str4);
                        if (!_dongtaiDic.ContainsKey(type))
                        {
                            _dongtaiDic.Add(type, new List<EDongtaiItem>());
                        }
                        _dongtaiDic[type] = list4;
                    }
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Merges one updated item into the New feed and its head-image list, then broadcasts the
        /// cached instance so open views get the same object.
        /// </summary>
        public void UpdateOneDongtai(PK_SC_UpdateOneDongtai msg)
        {
            if (msg.Item != null)
            {
                EDongtaiItem item = msg.Item;
                List<EDongtaiItem> dongtaiListByType = this.GetDongtaiListByType(EDongtaiType.New);
                bool flag = true;
                // The loop does not stop at the first match. Every matching entry is updated, and
                // item ends up as the last match.
                foreach (EDongtaiItem item2 in dongtaiListByType)
                {
                    if ((item2.type == msg.Item.type) && (item2.id == msg.Item.id))
                    {
                        flag = false;
                        item2.Copy(msg.Item);
                        item = item2;
                    }
                }
                // An item not already in the New feed is appended, and the message's own object is
                // broadcast.
                if (flag)
                {
                    dongtaiListByType.Add(msg.Item);
                }
                if (!_headDic.ContainsKey(msg.Item.type))
                {
                    _headDic.Add(msg.Item.type, new Dictionary<int, List<EDashangInfo>>());
                }
                Dictionary<int, List<EDashangInfo>> dictionary = _headDic[msg.Item.type];
                if (!dictionary.ContainsKey(msg.Item.id))
                {
                    dictionary.Add(msg.Item.id, new List<EDashangInfo>());
                }
                // Fetching this list creates it when missing, so the broadcast below always has a
                // head list to show.
                List<EDashangInfo> list2 = dictionary[msg.Item.id];
                if (msg.HeadImageList != null)
                {
                    for (int i = 0; i < msg.HeadImageList.Count; i++)
                    {
                        EDashangInfo item3 = msg.HeadImageList[i];
                        bool flag2 = true;
                        for (int j = 0; j < list2.Count; j++)
                        {
                            if (list2[j].id == item3.id)
                            {
                                flag2 = false;
                                list2[j].Copy(item3);
                                break;
                            }
                        }
                        if (flag2)
                        {
                            // New head entries go to the front. For incoming [a, b] the list
                            // becomes [b, a, …], because each one is inserted at index 0 in turn.
                            list2.Insert(0, item3);
                        }
                    }
                }
                Messenger<EDongtaiItem>.Broadcast("OnUpdateDongtaiArticle", item);
            }
        }

        /// <summary>
        /// Merges a page of head images for one item. Unlike UpdateOneDongtai, new entries are
        /// appended, so pages accumulate in arrival order.
        /// </summary>
        public void UpdateHeadImage(PK_SC_GetHeadImageList msg)
        {
            if (!_headDic.ContainsKey(msg.orderType))
            {
                _headDic.Add(msg.orderType, new Dictionary<int, List<EDashangInfo>>());
            }
            Dictionary<int, List<EDashangInfo>> dictionary = _headDic[msg.orderType];
            if (!dictionary.ContainsKey(msg.orderid))
            {
                dictionary.Add(msg.orderid, new List<EDashangInfo>());
            }
            List<EDashangInfo> list = dictionary[msg.orderid];
            for (int i = 0; i < msg.HeadImageList.Count; i++)
            {
                EDashangInfo item = msg.HeadImageList[i];
                bool flag = true;
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].id == item.id)
                    {
                        flag = false;
                        list[j].Copy(item);
                        break;
                    }
                }
                if (flag)
                {
                    list.Add(item);
                }
            }
            if (!_headhasMoreDic.ContainsKey(msg.orderType))
            {
                _headhasMoreDic.Add(msg.orderType, new Dictionary<int, bool>());
            }
            // Keeps the latest hasmore for this item; GetMoreHeadImage reads it.
            Dictionary<int, bool> dictionary2 = _headhasMoreDic[msg.orderType];
            if (!dictionary2.ContainsKey(msg.orderid))
            {
                dictionary2.Add(msg.orderid, msg.hasmore);
            }
            dictionary2[msg.orderid] = msg.hasmore;
            Messenger.Broadcast("UpdateHeadImage");
        }

        /// <summary>
        /// Updates the like count and state on every cached copy of the item across all feed lists.
        /// Both like events are broadcast even when no copy is cached.
        /// </summary>
        public void UpdateLikeInfo(PK_SC_UpdateLikeInfo msg)
        {
            foreach (EDongtaiItem item in this.AllDongtais)
            {
                if ((item.type == msg.pt) && (item.id == msg.id))
                {
                    item.pointNum = msg.num;
                    item.ispoint = msg.isLike;
                }
            }
            Messenger<EContentType, int>.Broadcast("OnArticleLikeUpdate", msg.pt, msg.id);
            Messenger<EContentType, int>.Broadcast("OnDongtaiLikeUpdate", msg.pt, msg.id);
        }

        /// <summary>
        /// Requests the next page of a feed. It sends every cached item's type and id as parallel
        /// JSON arrays, plus the last id as the cursor; nothing is sent when the list is empty.
        /// </summary>
        public void SendGetMoreDongtaiList(EDongtaiType type, int dzpid = 0, Action action = null)
        {
            // 获取传入的参数类型的帖子信息
            List<EDongtaiItem> dongtaiListByType = this.GetDongtaiListByType(type);
            if (dongtaiListByType.Count != 0)
            {
                // 创建数组
                int[] values = new int[dongtaiListByType.Count];
                int[] numArray2 = new int[dongtaiListByType.Count];
                // Example: cached (type 1, id 7) and (type 2, id 4) give "[1,2]", "[7,4]" and
                // cursor id 4.
                for (int i = 0; i < dongtaiListByType.Count; i++)
                {
                    values[i] = (int)dongtaiListByType[i].type;
                    numArray2[i] = dongtaiListByType[i].id;
                }
                int id = dongtaiListByType[dongtaiListByType.Count - 1].id;
                HttpNetworkManager.Instance.SendGetMoreDongtaiListRequest(type, ARTICLE_NUM, JsonMapper.ToJson(values), JsonMapper.ToJson(numArray2), 0, dzpid, action, id);
            }
        }

        /// <summary>
        /// Same paging as SendGetMoreDongtaiList, but built from the dzp list for dzpid. The
        /// request is always sent as the New feed, whatever type is passed.
        /// </summary>
        public void SendGetMoreDzpDongtaiList(EDongtaiType type, int dzpid = 0, Action action = null)
        {
            List<EDongtaiItem> dzpByType = this.GetDzpByType(dzpid);
            if (dzpByType.Count == 0)
            {
                return;
            }
            int[] values = new int[dzpByType.Count];
            int[] numArray2 = new int[dzpByType.Count];
            for (int i = 0; i < dzpByType.Count; i++)
            {
                values[i] = (int)dzpByType[i].type;
                numArray2[i] = dzpByType[i].id;
            }
            int id = dzpByType[dzpByType.Count - 1].id;
            HttpNetworkManager.Instance.SendGetMoreDongtaiListRequest(EDongtaiType.New, ARTICLE_NUM, JsonMapper.ToJson(values), JsonMapper.ToJson(numArray2), 0, dzpid, action, id);
        }

        /// <summary>
        /// A refresh sends empty type and id arrays and offset 0, so no cached ids go to the
        /// server.
        /// </summary>
        public void SendGetNewestDongtaiList(EDongtaiType type, int dzpid = 0, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetNewDongtaiListRequest(type, ARTICLE_NUM, 0, dzpid, "[]", "[]", action);
        }

        public void SendGetSmallAdvInfoRequest(ESmallAdvType type)
        {
            HttpNetworkManager.Instance.SendGetSmallAdvInfoRequest(type);
        }

        public void SendAddDongtai(string content)
        {
            HttpNetworkManager.Instance.SendAddDongtaiRequest(content);
        }

        public void SendGetDongtaiRequest(EContentType type, int index)
        {
            HttpNetworkManager.Instance.SendGetOneDongtaiRequest(type, index);
        }

        public void SendGetOpenCommentListRequest(EContentType type, int id, EContentType maintype, int mainid, bool isUpComment = false, bool isHotComment = false)
        {
            HttpNetworkManager.Instance.SendGetOpenCommentListRequest(type, id, maintype, mainid, isUpComment, isHotComment);
        }

        // 获取当前帖子的某条评论
        public List<EDongtaiItem> GetOpenCommentList(EContentType type, int commentid)
        {
            if (!_openCommentDic.ContainsKey(type))
            {
                this._openCommentDic[type] = new Dictionary<int, List<EDongtaiItem>>();
            }
            Dictionary<int, List<EDongtaiItem>> dictionary = _openCommentDic[type];
            if (!dictionary.ContainsKey(commentid))
            {
                dictionary[commentid] = new List<EDongtaiItem>();
            }
            return dictionary[commentid];
        }

        /// <summary>
        /// Same lazy pattern as GetOpenCommentList, over the head-image cache, keyed by content
        /// type and item id.
        /// </summary>
        public List<EDashangInfo> GetHeadImageListByUid(EContentType type, int articleid)
        {
            if (!_headDic.ContainsKey(type))
            {
                _headDic[type] = new Dictionary<int, List<EDashangInfo>>();
            }
            Dictionary<int, List<EDashangInfo>> dictionary = _headDic[type];
            if (!dictionary.ContainsKey(articleid))
            {
                dictionary[articleid] = new List<EDashangInfo>();
            }
            return dictionary[articleid];
        }

        /// <summary>
        /// Unlike the feed flags, this defaults to false, so a thread that was never loaded reports
        /// no more pages.
        /// </summary>
        public bool GetMoreOpenComment(EContentType type, int id)
        {
            if (!_opencommenthasMoreDic.ContainsKey(type) || !_opencommenthasMoreDic[type].ContainsKey(id))
            {
                return false;
            }
            return _opencommenthasMoreDic[type][id];
        }

        /// <summary>
        /// Merges a comment page. Up-comment replies go into CommentData: hot ones into list group
        /// 1, the others into both the thread list and group 2. All other replies go into the
        /// open-comment cache here.
        /// </summary>
        public void UpdateOpenComment(PK_SC_OpenCommentList msg)
        {
            if (msg.isUpComment)
            {
                EComment item;
                if (msg.isHotComment)
                {
                    // Hot path: each comment is matched by id among the group-1 comments for
                    // msg.id and copied in, or appended as a new hot comment.
                    List<EComment> upCommentList = AppManager.Instance.CommentData.GetUpCommentList(1, msg.id);
                    bool flag = true;
                    for (int j = 0; j < msg.list.Count; j++)
                    {
                        flag = true;
                        foreach (EComment comment2 in upCommentList)
                        {
                            if ((msg.list[j].id == comment2.id) && (msg.list[j].type == EContentType.Comment))
                            {
                                flag = false;
                                comment2.UpDongtaiCopy(msg.list[j]);
                                comment2.isHot = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            item = new EComment();
                            item.UpDongtaiCopy(msg.list[j]);
                            // flog numbers new entries by position. With 3 comments already in the
                            // list, the new one gets 4.
                            item.flog = upCommentList.Count + 1;
                            item.grade = 1;
                            item.gradeType = EContentType.Comment;
                            item.gradeId = msg.id;
                            item.isHot = true;
                            upCommentList.Add(item);
                        }
                    }
                    AppManager.Instance.CommentData.GetHasMoreComment(1, msg.id, msg.hasMore);
                }
                else
                {
                    int num;
                    // Nothing is merged or broadcast when the page is empty or the reply has no
                    // orderId or orderType.
                    if (((msg.list.Count == 0) || (msg.orderId == 0)) || (msg.orderType == 0))
                    {
                        return;
                    }
                    // gradeCommentList is the flattened thread for the order. list3 holds the
                    // replies already loaded under comment msg.id.
                    List<EComment> gradeCommentList = AppManager.Instance.CommentData.GetGradeCommentList(msg.orderType, msg.orderId);
                    List<EComment> list3 = AppManager.Instance.CommentData.GetUpCommentList(2, msg.id);
                    bool flag2 = true;
                    for (num = 0; num < msg.list.Count; num++)
                    {
                        flag2 = true;
                        foreach (EComment comment3 in gradeCommentList)
                        {
                            if (((msg.list[num].id == comment3.id) && (msg.list[num].type == EContentType.Comment)) && (comment3.gradeId == msg.id))
                            {
                                flag2 = false;
                                comment3.UpDongtaiCopy(msg.list[num]);
                                break;
                            }
                        }
                        if (flag2)
                        {
                            // The insert index is the slot after the top-level comment (gradeId 0)
                            // whose id is msg.id, plus the replies already loaded. Example: parent
                            // at index 2 with 3 replies gives 3 + 3 = 6. If no parent is found,
                            // the index is list3.Count.
                            int index = 0;
                            for (int k = 0; k < gradeCommentList.Count; k++)
                            {
                                if ((gradeCommentList[k].gradeId == 0) && (gradeCommentList[k].id == msg.id))
                                {
                                    index = k + 1;
                                }
                            }
                            index += list3.Count;
                            EComment comment4 = new EComment
                            {
                                flog = list3.Count + 1,
                                grade = 1,
                                gradeType = EContentType.Comment,
                                gradeId = msg.id
                            };
                            comment4.UpDongtaiCopy(msg.list[num]);
                            // An index past the end makes Insert throw. The exception is caught
                            // and logged, so the comment is left out of the thread list but is
                            // still added to list3 below.
                            try
                            {
                                gradeCommentList.Insert(index, comment4);
                            }
                            catch
                            {
                                Debug.Log("越界");
                            }
                        }
                        // flag2 carries over from the thread search. A comment is added to list3
                        // only when it was found in neither the thread list nor list3.
                        foreach (EComment comment5 in list3)
                        {
                            if ((msg.list[num].id == comment5.id) && (msg.list[num].type == EContentType.Comment))
                            {
                                flag2 = false;
                                comment5.UpDongtaiCopy(msg.list[num]);
                                break;
                            }
                        }
                        if (flag2)
                        {
                            item = new EComment();
                            item.UpDongtaiCopy(msg.list[num]);
                            list3.Add(item);
                        }
                    }
                    AppManager.Instance.CommentData.GetHasMoreComment(2, msg.id, msg.hasMore);
                }
                // Both up-comment paths end with the same three refresh events.
                Messenger.Broadcast("OnUpdateDongtaiArticleComment");
                Messenger.Broadcast("OnUpdateGoodsMarketComment");
                Messenger.Broadcast("OnUpdateInformationArticleComment");
            }
            else
            {
                // A plain open-comment page is merged by id and type, and its hasMore flag is
                // stored before UpdateOpenComment is broadcast.
                List<EDongtaiItem> openCommentList = this.GetOpenCommentList(msg.type, msg.id);
                bool flag3 = true;
                for (int i = 0; i < msg.list.Count; i++)
                {
                    flag3 = true;
                    foreach (EDongtaiItem item2 in openCommentList)
                    {
                        if ((msg.list[i].id == item2.id) && (msg.list[i].type == item2.type))
                        {
                            flag3 = false;
                            item2.Copy(msg.list[i]);
                            break;
                        }
                    }
                    if (flag3)
                    {
                        openCommentList.Add(msg.list[i]);
                    }
                }
                if (!_opencommenthasMoreDic.ContainsKey(msg.type))
                {
                    _opencommenthasMoreDic.Add(msg.type, new Dictionary<int, bool>());
                }
                Dictionary<int, bool> dictionary = _opencommenthasMoreDic[msg.type];
                if (!dictionary.ContainsKey(msg.id))
                {
                    dictionary.Add(msg.id, msg.hasMore);
                }
                dictionary[msg.id] = msg.hasMore;
                Messenger.Broadcast("UpdateOpenComment");
            }
        }

        public void OpenHeadImagePanel(EContentType type, int id)
        {
            this.HeadImageId = id;
            this.HeadImageType = type;
            GUIFrontUIManager.Instance.OpenUI<UICtrlHeadImagePanel>(null, false);
        }

        public void SendHeadImageRequest(int orderid, EContentType type, Action action = null)
        {
            // First page of head images: cursor 0, 15 per page.
            HttpNetworkManager.Instance.SendHeadImageRequest(orderid, type, 0, 15, action);
        }

        public void SendMoreHeadImageRequest(int orderid, EContentType type, Action action = null)
        {
            List<EDashangInfo> headImageListByUid = AppManager.Instance.DongtaiData.GetHeadImageListByUid(type, orderid);
            // The cursor is the last cached entry's id, or 0 when nothing is cached, which
            // requests the first page again.
            int id = (headImageListByUid.Count > 0) ? headImageListByUid[headImageListByUid.Count - 1].id : 0;
            HttpNetworkManager.Instance.SendHeadImageRequest(orderid, type, id, 15, action);
        }

        public bool GetMoreHeadImage(EContentType type, int articleid)
        {
            if (!_headhasMoreDic.ContainsKey(type) || !_headhasMoreDic[type].ContainsKey(articleid))
            {
                return false;
            }
            return _headhasMoreDic[type][articleid];
        }

        public void GetDashangInfoRequest(EContentType type, int id)
        {
            HttpNetworkManager.Instance.GetDashangInfoRequest(type, id);
        }

        public void SendDashangContent(EContentType type, int id, int hb)
        {
            HttpNetworkManager.Instance.SendDashangContent(type, id, hb);
        }

        /// <summary>
        /// Clears only the per-type feed lists. The dzp lists, head images, comments and all
        /// hasMore flags are kept, so the paging getters still return their old values.
        /// </summary>
        public void ClearAllDongtai()
        {
            _dongtaiDic.Clear();
        }

        public override void Clear()
        {
        }

        /// <summary>
        /// Rebuilds the pinned-id cache for keys 0 to 13. Each key first gets an empty list, then
        /// is overwritten from local cache when a saved value exists.
        /// </summary>
        public void InitTopDongtaiData()
        {
            this._topDongtaiDic.Clear();
            for (int item = 0; item < 14; item++)
            {
                _topDongtaiDic.Add(item, new List<int>());
                InitData(item);
            }
        }

        /// <summary>
        /// Loads the saved pinned ids for one key. An empty or missing value keeps whatever list
        /// the key already has.
        /// </summary>
        public void InitData(int id)
        {
            string localInfo = LocalCacheManager.GetLocalInfo("TOPDONGTAIINFO" + id, false);
            if (!string.IsNullOrEmpty(localInfo))
            {
                List<int> list = JsonMapper.ToObject<List<int>>(localInfo);
                // Indexer assignment adds the key if absent, so a call outside InitTopDongtaiData
                // does not throw on a new key.
                _topDongtaiDic[id] = list;
            }
        }
    }
}
