/*
 * Holds the client-side cache of bar content that arrives from server replies. For each BarPosts
 * category it keeps a list of dongtai items or a list of bars, a has-more flag, a shared Page
 * counter and the current bar header. It also keeps a barid registry so that each bar's info
 * object is shared and updated in place. UpdateBarDongtaiList merges a reply into the right list:
 * a refresh (upOrDown) replaces the list and sets Page to 2, while a get-more appends and
 * increments Page. It then broadcasts Messenger events so panels can redraw. The Send methods only
 * forward requests to HttpNetworkManager, whose replies come back through the Update methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [Serializable]
    public class BarPostsData : DataBase
    {
        /// <summary>
        /// The most item views the bar home panel keeps at once; it recycles them to show longer
        /// lists.
        /// </summary>
        public const int ARTICLE_NUM = 20;
        public bool IsInSetUp = false;
        /// <summary>
        /// Keyed by category; only BarSqueue, BarHot and BarHome replies fill it.
        /// </summary>
        private Dictionary<BarPosts, List<BarDongtaiItem>> _dongtaiDic = new Dictionary<BarPosts, List<BarDongtaiItem>>();
        /// <summary>
        /// Keyed by category; only FollowBar and RecomHotBar replies fill it.
        /// </summary>
        private Dictionary<BarPosts, List<BarPostsInfo>> _barPostsDic = new Dictionary<BarPosts, List<BarPostsInfo>>();

        /// <summary>
        /// Registry by barid. UpdateOneBarInfo keeps one BarPostsInfo per bar so that every list
        /// refers to the same object.
        /// </summary>
        private Dictionary<int, BarPostsInfo> _barDic = new Dictionary<int, BarPostsInfo>();

        private Dictionary<BarPosts, bool> _hasMoreDic = new Dictionary<BarPosts, bool>();

        private Dictionary<BarPosts, bool> _barPostsHasMoreDic = new Dictionary<BarPosts, bool>();

        /// <summary>
        /// The header of the bar whose dongtai list came in last; every BarSqueue, BarHot or
        /// BarHome reply replaces it with msg.barInfo, even when that is null.
        /// </summary>
        private BarPostsInfo _barInfo = new BarPostsInfo();

        public BarPostsInfo BarInfo
        {
            get
            {
                return _barInfo;
            }
        }

        /// <summary>
        /// A category that has not received a reply yet reports true, so the first get-more stays
        /// allowed.
        /// </summary>
        public bool GetHasMore(BarPosts tag)
        {
            if(_hasMoreDic.ContainsKey(tag))
            {
                return _hasMoreDic[tag];
            }
            return true;
        }

        public bool GetBarHasMore(BarPosts tag)
        {
            if (_barPostsHasMoreDic.ContainsKey(tag))
            {
                return _barPostsHasMoreDic[tag];
            }
            return true;
        }

        /// <summary>
        /// Builds a new list on every access by joining all categories; the items in it are the
        /// cached objects themselves, so changes made through it update the cache.
        /// </summary>
        public List<BarDongtaiItem> AllDongtais
        {
            get
            {
                List<BarDongtaiItem> list = new List<BarDongtaiItem>();
                foreach (List<BarDongtaiItem> value in _dongtaiDic.Values)
                {
                    list.AddRange(value);
                }
                return list;
            }
        }

        /// <summary>
        /// Creates an empty entry on first access and returns the live list, so changes a caller
        /// makes, such as Clear, change the cache.
        /// </summary>
        public List<BarDongtaiItem> GetBarDongtaiListByType(BarPosts type)
        {
            if (!_dongtaiDic.ContainsKey(type))
            {
                _dongtaiDic.Add(type, new List<BarDongtaiItem>());
            }
            return _dongtaiDic[type];
        }

        public List<BarPostsInfo> GetBarPostsListByType(BarPosts type)
        {
            if (!_barPostsDic.ContainsKey(type))
            {
                _barPostsDic.Add(type, new List<BarPostsInfo>());
            }
            return _barPostsDic[type];
        }

        /// <summary>
        /// A linear search across all categories; the id is matched together with the type because
        /// ids from different categories can collide.
        /// </summary>
        public BarDongtaiItem GetDongtai(BarPosts type, int id)
        {
           
            foreach (BarDongtaiItem item in AllDongtais)
            {
                if (item.type == type && item.id == id)
                {
                    return item;
                }
            }
            return null;
        }

        public BarPostsInfo GetOneBarData(int barid)
        {
            return _barDic.ContainsKey(barid) ? _barDic[barid] : null;
        }

        /// <summary>
        /// If the bar is already known, the new data is copied into the existing object and that
        /// object is returned, so references held elsewhere stay current. Otherwise the passed
        /// object itself is registered.
        /// </summary>
        private BarPostsInfo UpdateOneBarInfo(BarPostsInfo barinfo)
        {
            if(_barDic.ContainsKey(barinfo.barid))
            {
                _barDic[barinfo.barid].Copy(barinfo);
                return _barDic[barinfo.barid];
            }
            _barDic.Add(barinfo.barid, barinfo);
            return barinfo;
        }

        /// <summary>
        /// Returns the registry objects for the given bars, in order, with duplicate barids merged.
        /// A null input gives an empty list.
        /// </summary>
        public List<BarPostsInfo> UpdateBarInfo(List<BarPostsInfo> list)
        {
            if (list == null)
            {
                return new List<BarPostsInfo>();
            }
            List<BarPostsInfo> listInfo = new List<BarPostsInfo>();
            foreach (BarPostsInfo info in list)
            {
                bool flag = true;
                for (int i = 0; i < listInfo.Count; i++)
                {
                    // A barid repeated later in the same input is copied into the entry already in
                    // the result instead of being added twice.
                    if (listInfo[i].barid == info.barid)
                    {
                        listInfo[i].Copy(info);
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    listInfo.Add(UpdateOneBarInfo(info));
                }
            }
            return listInfo;
        }

        /// <summary>
        /// Applies a follow or unfollow reply. It sets the flag on the shared bar object, asks for
        /// page 1 of the followed and recommended bar lists again so they reflect the change, then
        /// tells listeners which bar id changed.
        /// </summary>
        public void UpdateAttentionList(PK_SC_BarAttention msg)
        {
            BarPostsInfo info = GetOneBarData(msg.ui);
            if(info!=null)
            {
                info.isAttation = msg.aoc;
            }
            
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.FollowBar, 1, 0, null);
            AppManager.Instance.BarPosysData.SendGetNewestBarDongtaiList(BarPosts.RecomHotBar, 1, 0, null);

            Messenger<int>.Broadcast("OnUpdateBarInfo", msg.ui);
        }

        /// <summary>
        /// One counter shared by all categories: the next page that a get-more request should ask
        /// for.
        /// </summary>
        public int Page { get; private set; }

        // 刷新吧动态列表
        public void UpdateBarDongtaiList(PK_SC_BarDongtaiList msg)
        {
            if (msg.type == BarPosts.FollowBar)
            {
                // Set before the empty-reply check, so an empty followed list still clears
                // HasAttenBar.
                AppManager.Instance.UserData.HasAttenBar = msg.barList != null && msg.barList.Count > 0;
            }

            // An empty reply leaves the cache, Page and IsInSetUp as they are and broadcasts
            // nothing. BarHome additionally needs a header, so _barInfo is never null after a
            // BarHome reply gets past this point.
            if ((msg.type == BarPosts.BarHot || msg.type == BarPosts.BarSqueue) && (msg.list == null || msg.list.Count == 0) ||
                ((msg.type == BarPosts.FollowBar || msg.type== BarPosts.RecomHotBar )&& (msg.barList == null || msg.barList.Count == 0)) ||
                (msg.type == BarPosts.BarHome && msg.barInfo == null))
            {
                return;
            }

            if (msg.upOrDown)
            {
                // Tells the panel that the next redraw should start from the top; the panel clears
                // it afterwards.
                IsInSetUp = true;
            }
            if (msg.type == BarPosts.BarSqueue || msg.type == BarPosts.BarHot || msg.type == BarPosts.BarHome)
            {
                if (!_dongtaiDic.ContainsKey(msg.type))
                {
                    _dongtaiDic.Add(msg.type, new List<BarDongtaiItem>());
                }
                List<BarDongtaiItem> listData = _dongtaiDic[msg.type];
                // A refresh replaces the list, but only when its first entry is present.
                if (msg.upOrDown && msg.list.Count>0 && msg.list[0] != null)
                {
                    listData.Clear();
                }

                if (_hasMoreDic.ContainsKey(msg.type))
                {
                    _hasMoreDic[msg.type] = msg.hasmore;
                }
                else
                {
                    _hasMoreDic.Add(msg.type, msg.hasmore);
                }

                for (int i = 0; i < msg.list.Count; i++)
                {
                    BarDongtaiItem item = msg.list[i];
                    bool flag = true;
                    for (int j = 0; j < listData.Count; j++)
                    {
                        // Items already cached are updated in place by id and type, so objects the
                        // views hold stay valid; new ones are appended.
                        if (listData[j].id == item.id && listData[j].type == item.type)
                        {
                            flag = false;
                            listData[j].Copy(item);
                            break;
                        }
                    }
                    if (flag)
                    {
                        listData.Add(item);
                    }
                }
                _barInfo = msg.barInfo;
                if (_barInfo != null)
                {
                    UpdateOneBarInfo(_barInfo);

                }
                if (msg.upOrDown)
                {
                    // Page 1 was just loaded, so the next get-more asks for page 2.
                    Page = 2;
                    Messenger.Broadcast("OnUpdateBarPostsNewDongtaiList");
                    
                }
                else
                {
                    // Each appended page moves the counter on. Example: after a refresh Page is 2;
                    // a get-more asks for page 2 and its reply makes Page 3.
                    Page++;
                    Messenger.Broadcast("OnUpdateBarPostsDongtaiList");
                    // Tells the panel that items may be recycled downward again.
                    Messenger.Broadcast("UpdateBarPostsMoveDown");
                }

            }
            else if(msg.type == BarPosts.FollowBar || msg.type == BarPosts.RecomHotBar)
            {
                if(!_barPostsDic.ContainsKey(msg.type))
                {
                    _barPostsDic.Add(msg.type, new List<BarPostsInfo>());
                }
                List<BarPostsInfo> barList = _barPostsDic[msg.type];
                if (msg.upOrDown && msg.barList.Count > 0 && msg.barList[0] != null)
                {
                    barList.Clear();
                }

                if (_barPostsHasMoreDic.ContainsKey(msg.type))
                {
                    _barPostsHasMoreDic[msg.type] = msg.hasmore;
                }
                else
                {
                    _barPostsHasMoreDic.Add(msg.type, msg.hasmore);
                }

                for (int i = 0; i < msg.barList.Count; i++)
                {
                    BarPostsInfo item = msg.barList[i];
                    // Each incoming bar goes through the registry first, but the list keeps the
                    // incoming object, which is the registered one only for bars that were new.
                    UpdateOneBarInfo(item);
                    bool flag = true;
                    for (int j = 0; j < barList.Count; j++)
                    {
                        if (barList[j].barid == item.barid && barList[j].type == item.type)
                        {
                            flag = false;
                            barList[j].Copy(item);
                            break;
                        }
                    }
                    if (flag)
                    {
                        barList.Add(item);
                    }
                }
                if (msg.upOrDown)
                {
                    Page = 2;
                    Messenger.Broadcast("OnUpdateNewBarPostsList");
                }
                else
                {
                    Page++;
                    Messenger.Broadcast("OnUpdateBarPostsList");
                    Messenger.Broadcast("UpdateBarPostsListMoveDown");
                }
            }
        }

        public void UpdateLikeInfo(PK_SC_UpdateLikeInfo msg)
        {
            foreach (BarDongtaiItem item in AllDongtais)
            {
                // Every cached copy of the content in every category is updated, matched by
                // content type and id, not by category.
                if (item.contentType == msg.pt && item.id == msg.id)
                {
                    item.pointNum = msg.num;
                    item.ispoint = msg.isLike;
                }
            }
            // The items are already updated in the cache when this fires, so listeners only need
            // to redraw.
            Messenger<EContentType, int>.Broadcast("OnDongtaiLikeUpdate", msg.pt, msg.id);
        }

       

        public void SendGetMoreBarDongtaiList(BarPosts type, int page, int barid = 0, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetMoreBarDongtaiList(type, page, barid, action);
        }

        public void SendGetNewestBarDongtaiList(BarPosts type, int page, int barid = 0, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetNewBarDongtaiList(type, page, barid, action);
        }

        public void SendBarAttentionRequest(int userid,int barid,bool isAttention)
        {
            HttpNetworkManager.Instance.SendBarAttentionRequest(userid, barid, isAttention);
        }

       

        /// <summary>
        /// Empties only the dongtai lists; bar lists, the registry, has-more flags and Page stay as
        /// they are.
        /// </summary>
        public void ClearAllDongtai()
        {
            _dongtaiDic.Clear();
        }

        /// <summary>
        /// Leaves all cached data in place.
        /// </summary>
        public override void Clear()
        {
          
        }
    }
}
