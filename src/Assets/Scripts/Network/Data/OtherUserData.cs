/*
 * Caches other users' profiles, their feed items (dongtai) and their following and fan lists,
 * keyed by user id, and sends the HTTP requests that fill them. Send methods read the cached lists
 * to build paging cursors or id lists for the request. The matching Update methods receive the
 * server replies, merge them into the cache by id and broadcast Messenger events so views can
 * redraw. An existing entry is always updated in place through Copy rather than replaced, so
 * references held elsewhere stay current. Clear leaves all three dictionaries untouched.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [Serializable]
    public class OtherUserData : DataBase
    {
        /// <summary>
        /// Feed items per user id; a list is created on first access and then mutated in place by
        /// both the request and the reply methods.
        /// </summary>
        private Dictionary<int, List<EDongtaiItem>> _dongtaiDic = new Dictionary<int, List<EDongtaiItem>>();
        private Dictionary<int, UserInfo> _userInfoDic = new Dictionary<int, UserInfo>();
        /// <summary>
        /// Whether the server reported more feed pages for a user, taken from the last feed reply
        /// for that user.
        /// </summary>
        private Dictionary<int, bool> _hasMoreDic = new Dictionary<int, bool>();

        /// <summary>
        /// Returns true for a user with no feed reply yet, so the first "load more" is allowed.
        /// </summary>
        public bool GetHasMore(int uid)
        {
            if (_hasMoreDic.ContainsKey(uid))
                return _hasMoreDic[uid];
            return true;
        }

        /// <summary>
        /// On a miss this stores a new empty list before returning it, so callers always get the
        /// live cached list, never a copy.
        /// </summary>
        public List<EDongtaiItem> GetDongtaiListByUid(int uid)
        {
            if (!_dongtaiDic.ContainsKey(uid))
                _dongtaiDic.Add(uid, new List<EDongtaiItem>());
            return _dongtaiDic[uid];
        }

        /// <summary>
        /// Goods ids in the user's option array that MarketData does not know are skipped, so the
        /// result can be shorter than the option array or empty.
        /// </summary>
        public List<GoodsMarketInfo> GetUserOptionGoodsMarketInfo(int userid)
        { //根据userid  找用户数据   并调取行情数据  组(GoodsMarketInfo)返回出去
            List<GoodsMarketInfo> goodsMarketInfoList = new List<GoodsMarketInfo>();

            UserInfo userInfo =GetOtherUserData(userid);
            if (userInfo != null)
            {
                foreach (var item in userInfo.option)
                {
                    var goodinfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(item);
                    if (goodinfo != null)
                        goodsMarketInfoList.Add(goodinfo.Marketinfo);
                }
            }
            return goodsMarketInfoList;
        }

        /// <summary>
        /// 获取用户数据
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public UserInfo GetOtherUserData(int userid)
        {//根据userid  找用户数据
            return _userInfoDic.ContainsKey(userid) ? _userInfoDic[userid] : null;
        }

        /// <summary>
        /// Converts the user's integer option ids to strings for the market request; nothing is
        /// sent for an unknown user or an empty option array.
        /// </summary>
        public void UpdateUserSelfOptionGoodsMarketInfo(int userid)
        {
            UserInfo userInfo = GetOtherUserData(userid);
            if (userInfo == null)
                return;

            List<string> goods = new List<string>();
            for (int i = 0; i < userInfo.option.Length; i++)
            {
                goods.Add(userInfo.option[i].ToString());
            }
            if (goods.Count > 0)
                AppManager.Instance.MarketData.SendGetGoodsMarketInfo(goods.ToArray());
        }

        /// <summary>
        /// 更新用户信息列表
        /// </summary>
        /// <param name="list">需要更新的列表</param>
        /// <returns>需要我更新自己数据的列表</returns>
        public List<UserInfo> UpdateUserInfo(List<UserInfo> list)
        {
            if (list == null)
                return new List<UserInfo>();
            List<UserInfo> retList = new List<UserInfo>();
            foreach (UserInfo item in list)
            {
                bool isNewUserInfo = true;

                for (int i = 0; i < retList.Count; i++)
                {
                    if (retList[i].userid == item.userid)
                    {
                        retList[i].Copy(item);
                        isNewUserInfo = false;
                        break;
                    }
                }

                if (isNewUserInfo)
                {
                    retList.Add(UpdateOneUserInfo(item));
                }
            }
            return retList;
        }

        /// <summary>
        /// 更新用户的动态列表
        /// </summary>
        /// <param name="msg">消息</param>
        public void UpdateUserDongtaiList(PK_SC_DongtaiList msg)
        {
            if (msg.list == null)
                return;

            if (!_dongtaiDic.ContainsKey(msg.userId))
                _dongtaiDic.Add(msg.userId, new List<EDongtaiItem>());
            List<EDongtaiItem> dongtaiList = _dongtaiDic[msg.userId];
            // A refresh (upOrDown true) with a non-null first item replaces the cached feed; a
            // load-more reply appends to it.
            if (msg.upOrDown && msg.list.Count > 0 && msg.list[0] != null)
                dongtaiList.Clear();

            if (_hasMoreDic.ContainsKey(msg.userId))
                _hasMoreDic[msg.userId] = msg.hasMore;
            else
                _hasMoreDic.Add(msg.userId, msg.hasMore);

            // Items are merged by id: a known id is copied into the existing object, an unknown id
            // is appended, so reply order decides where new items go.
            for (int i = 0; i < msg.list.Count; i++)
            {
                EDongtaiItem dongtai = msg.list[i];
                bool isNewBlc = true;

                for (int j = 0; j < dongtaiList.Count; j++)
                {
                    if (dongtaiList[j].id == dongtai.id)
                    {
                        isNewBlc = false;
                        dongtaiList[j].Copy(dongtai);
                        break;
                    }
                }

                if (isNewBlc)
                    dongtaiList.Add(dongtai);
            }

            // Refreshes and load-more replies fire different events, so listeners can tell a new
            // first page from an appended page.
            if (msg.upOrDown)
                Messenger<int>.Broadcast("OnUpdateNewUserDongtaiList", msg.userId);
            else
            {
                Messenger.Broadcast("UpdateOtherUserMoveDown");
                Messenger.Broadcast("OnUpdateMeLikeiList");
                Messenger<int>.Broadcast("OnUpdateUserDongtaiList", msg.userId);
            }
        }

        /// <summary>
        /// 更新动态中的用户
        /// </summary>
        /// <param name="msg">消息</param>
        public void UpdateUserInfo(PK_SC_GetUserInfo msg)
        {
            UpdateOneUserInfo(msg.userinfo);
            Messenger<UserInfo>.Broadcast("OnUpdateUserInfo", msg.userinfo);
        }

        /// <summary>
        /// Returns the cached instance, not the argument, when the user is already known; a new
        /// user's own object becomes the cache entry.
        /// </summary>
        private UserInfo UpdateOneUserInfo(UserInfo userinfo)
        {
            if (_userInfoDic.ContainsKey(userinfo.userid))
            {
                _userInfoDic[userinfo.userid].Copy(userinfo);
                return _userInfoDic[userinfo.userid];
            }
            else
            {
                _userInfoDic.Add(userinfo.userid, userinfo);
                return userinfo;
            }
        }

        /// <summary>
        /// 更新关注列表
        /// </summary>
        /// <param name="msg">消息</param>
        public void UpdateAttentionList(PK_SC_AttentionList msg)
        {
            List<UserInfo> userlist = msg.uiList;
            UserInfo userinfo = GetOtherUserData(msg.userid);
            if (userinfo == null)
                return;
            // Each listed user is also written to the main profile cache before being merged into
            // this user's following list by userid.
            foreach (var item in userlist)
            {
                bool isNewUser = true;
                UpdateOneUserInfo(item);
                foreach (var item1 in userinfo.attentionList)
                {
                    if (item1.userid == item.userid)
                    {
                        isNewUser = false;
                        item1.Copy(item);
                        break;
                    }
                }
                if (isNewUser)
                    userinfo.attentionList.Add(item);
            }
            userinfo.attentionHasMore = msg.hasmore;
            // Sorted by descending attentionid so the last entry holds the smallest id, which
            // SendGetMoreGuanzhuList sends as its paging cursor; e.g. ids 12, 30, 25 sort to 30,
            // 25, 12 and the next request starts from 12.
            userinfo.attentionList.Sort((UserInfo o1, UserInfo o2) =>
            {
                return o2.attentionid.CompareTo(o1.attentionid);
            });
            Messenger.Broadcast("OnUpdateAttentionListInfo");
        }

        /// <summary>
        /// 更新粉丝列表
        /// </summary>
        /// <param name="msg">消息</param>
        public void UpdateFansList(PK_SC_FansList msg)
        {
            List<UserInfo> userlist = msg.uiList;
            UserInfo userinfo = GetOtherUserData(msg.userid);
            if (userinfo == null)
                return;
            foreach (var item in userlist)
            {
                bool isNewUser = true;
                UpdateOneUserInfo(item);
                foreach (var item1 in userinfo.fensiList)
                {
                    if (item1.userid == item.userid)
                    {
                        isNewUser = false;
                        item1.Copy(item);
                        break;
                    }
                }
                if (isNewUser)
                    userinfo.fensiList.Add(item);
            }
            userinfo.fansHasMore = msg.hasmore;
            userinfo.fensiList.Sort((UserInfo o1, UserInfo o2) =>
            {
                return o2.attentionid.CompareTo(o1.attentionid);
            });
            Messenger.Broadcast("OnUpdateFanListInfo");
            // When the fan list belongs to the logged-in user, their notice info is requested
            // again as well.
            if (msg.userid == AppManager.Instance.UserData.UserId)
                AppManager.Instance.UserData.SendGetUserNoticeInfo();
        }

        /// <summary>
        /// 更新关注数据
        /// </summary>
        /// <param name="msg">消息</param>
        public void UpdateGuanzhuInfo(PK_SC_UpdateGuanzhuInfo msg)
        {
            UserInfo userInfo = GetOtherUserData(msg.ui);
            if (userInfo != null)
            {
                userInfo.isAttation = msg.aoc;
            }
            // Broadcast even when the user is not cached, so listeners are told about the change
            // either way.
            Messenger<int>.Broadcast("OnUpdateAttentionInfo", msg.ui);
        }

        /// <summary>
        /// 请求获取更多的动态
        /// </summary>
        public void SendGetMoreDongtaiList(int userid, Action action = null)
        {
            // Sends the type and id of every cached item as two JSON arrays so the server can tell
            // what is already loaded; e.g. items (type 1, id 5) and (type 1, id 7) give "[1,1]"
            // and "[5,7]", with a page size of 20.
            List<EDongtaiItem> dongtaiList = GetDongtaiListByUid(userid);
            int[] tempTypes = new int[dongtaiList.Count];
            int[] tempids = new int[dongtaiList.Count];
            for (int i = 0; i < dongtaiList.Count; i++)
            {
                tempTypes[i] = (int)dongtaiList[i].type;
                tempids[i] = dongtaiList[i].id;
            }

            HttpNetworkManager.Instance.SendGetMoreDongtaiListRequest(EDongtaiType.User, 20,  JsonMapper.ToJson(tempTypes),
                JsonMapper.ToJson(tempids), userid, 0, action, 0);
        }

        /// <summary>
        /// 请求获取最新的动态
        /// </summary>
        public void SendGetNewestDongtaiList(int userid, Action action = null)
        {
            List<EDongtaiItem> dongtaiList = GetDongtaiListByUid(userid);
            // Unless the view was opened by returning to it, the cached feed is dropped first, so
            // the request below takes the empty branch.
            if (!UserManager.Instance.OpenByReturn)
            {
                if (dongtaiList != null && dongtaiList.Count > 0)
                    dongtaiList.Clear();
            }
            if (dongtaiList != null && dongtaiList.Count > 0)
            {
                int[] tempTypes = new int[dongtaiList.Count];
                int[] tempids = new int[dongtaiList.Count];
                for (int i = 0; i < dongtaiList.Count; i++)
                {
                    tempTypes[i] = (int)dongtaiList[i].type;
                    tempids[i] = dongtaiList[i].id;
                }
                // With a kept feed, the count asked for equals the cached count, so the refresh
                // covers as many items as are on screen.
                HttpNetworkManager.Instance.SendGetNewDongtaiListRequest(EDongtaiType.User, dongtaiList.Count, userid, 0,
                    JsonMapper.ToJson(tempTypes), JsonMapper.ToJson(tempids), action);
            }
            else
                HttpNetworkManager.Instance.SendGetNewDongtaiListRequest(EDongtaiType.User, 20, userid, 0,
                    "[]", "[]", action);
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="userid">会员id</param>
        public void SendGetUserInfo(int userid)
        {
            HttpNetworkManager.Instance.SendGetUserInfoRequest(userid);
        }

        public void SendGetSmallAdvInfoRequest(ESmallAdvType type)
        {
            HttpNetworkManager.Instance.SendGetSmallAdvInfoRequest(type);
        }

        public void SendGetMoreGuanzhuList(int userid, Action action = null)
        {
            UserInfo userinfo = GetOtherUserData(userid);
            if (userinfo == null)
                return;
            // The cursor is the attentionid of the last, smallest, entry after the descending
            // sort, or 0 for an empty list; list type 1 is following and 2 is fans, 10 per page.
            int attentionSno = userinfo.attentionList.Count > 0 ? userinfo.attentionList[(userinfo.attentionList.Count - 1)].attentionid : 0;
            HttpNetworkManager.Instance.SendGetAttentionListRequest(userid, 1,
                attentionSno, 10, action);
        }

        public void SendGetMoreFensiList(int userid, Action action = null)
        {
            UserInfo userinfo = GetOtherUserData(userid);
            if (userinfo == null)
                return;
            int attentionSno = userinfo.fensiList.Count > 0 ? userinfo.fensiList[(userinfo.fensiList.Count - 1)].attentionid : 0;
            HttpNetworkManager.Instance.SendGetAttentionListRequest(userid, 2, attentionSno, 10, action);
        }

        public void SendGetNewestGuanzhuList(int userid, Action action = null)
        {
            UserInfo userinfo = GetOtherUserData(userid);
            if (userinfo == null)
                return;
            // The list is cleared before sending, so the reply rebuilds it from cursor 0 with a
            // page of 20.
            userinfo.attentionList.Clear();
            HttpNetworkManager.Instance.SendGetAttentionListRequest(userid, 1, 0, 20, action);
        }

        public void SendGetNewestFansList(int userid, Action action = null)
        {
            UserInfo userinfo = GetOtherUserData(userid);
            if (userinfo == null)
                return;
            userinfo.fensiList.Clear();
            HttpNetworkManager.Instance.SendGetAttentionListRequest(userid, 2, 0, 20, action);
        }

        public override void Clear() { }
    }

}
