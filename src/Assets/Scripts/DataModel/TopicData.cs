/*
 * Keeps the client-side list of popular topics and a separate custom topic list with its title,
 * merging server replies into them and announcing each change through Messenger broadcasts.
 * Replies from GetPopularTopic and UpdatePopularTopicList both go through UpdateTopicList, which
 * updates entries in place by id and appends unseen ones. The send methods ask HttpNetworkManager
 * for pages of ARTICLE_NUM items, using the id of the last held topic as the paging cursor.
 * InitData can seed the list from the local cache entry "INDEXTOPIC" before any reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace E
{
    [Serializable]
    public class TopicData : DataBase
    {
        /// <summary>
        /// Page size sent with every topic list request.
        /// </summary>
        public const int ARTICLE_NUM = 10;
        /// <summary>
        /// Id saved by OpenCustomTopicPanel just before it opens the custom panel.
        /// </summary>
        public int aid = 0;
        string _title;
        List<PopularTopicInfo> _topicList = new List<PopularTopicInfo> ();
        List<PopularTopicInfo> _customTopicList = new List<PopularTopicInfo>();
        /// <summary>
        /// Starts true; after that it mirrors the hasMore flag of the last UpdatePopularTopicList
        /// reply.
        /// </summary>
        bool _hasmore = true;
        public List<PopularTopicInfo> TopTopicList
        {
            get
            {
                // With six or more topics this returns a new list of the first six; with fewer it
                // returns the live _topicList itself, so changes to that result alter the stored
                // list.
                return _topicList.Count >= 6 ? _topicList.GetRange(0, 6) : _topicList;
            }
        }

        public List<PopularTopicInfo> TopicList
        {
            get
            {
                return _topicList;
            }
            set
            {
                _topicList = value;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        public List<PopularTopicInfo> CustomTopicList
        {
            get
            {
                return _customTopicList;
            }
            set
            {
                _customTopicList = value;
            }
        }

        public bool HasMore
        {
            get
            {
                return _hasmore;
            }
        }

        public void GetPopularTopic(PK_SC_GetPopularTopic msg)
        {
            UpdateTopicList(msg.infoList);
            Messenger.Broadcast("OnUodateTheTopicInfo");
        }

        public void UpdatePopularTopicList(PK_SC_GetPopularTopicList msg)
        {
            _hasmore = msg.hasMore;
            UpdateTopicList(msg.infoList);
            Messenger.Broadcast("OnUpdatePopularTopicInfo");
            // The index-page event fires once per raised flag: the flag is reset here, so later
            // replies skip it until it is set again.
            if (AppManager.Instance.RefreshIndexTopic)
            {
                Messenger.Broadcast("OnUpdateIndexPopularTopicInfo");
                AppManager.Instance.RefreshIndexTopic = false;
            }
        }

        void UpdateTopicList(List<PopularTopicInfo> list)
        {
            // Merges by id: holding ids [3, 8] and receiving [8, 11], entry 8 is refreshed in
            // place through Copy and 11 is appended, giving [3, 8, 11]. Existing objects keep
            // their identity, so anything holding them sees the new values.
            foreach (PopularTopicInfo info in list)
            {
                bool isNew = true;
                foreach (PopularTopicInfo infoOld in _topicList)
                {
                    if (infoOld.id == info.id)
                    {
                        isNew = false;
                        infoOld.Copy(info);
                        break;
                    }
                }
                if (isNew)
                {
                    _topicList.Add(info);
                }
            }
        }

        public void UpdateCustomTopicList(PK_SC_CustomTopic msg)
        {
            // A null or empty reply leaves the previous title and custom list untouched and sends
            // no event.
            if (msg.list == null || msg.list.Count == 0)
                return;
            _title = msg.title;
            // The list is rebuilt from scratch, so the inner loop only folds duplicates inside
            // this one reply into their first occurrence.
            _customTopicList.Clear();
            foreach (PopularTopicInfo info in msg.list)
            {
                bool isNew = true;
                foreach (PopularTopicInfo infoOld in _customTopicList)
                {
                    if (infoOld.id == info.id)
                    {
                        isNew = false;
                        infoOld.Copy(info);
                        break;
                    }
                }
                if (isNew)
                {
                    _customTopicList.Add(info);
                }
            }
            Messenger.Broadcast("OnUpdateCustomTopicInfo");
        }
        #region Send

        public void SendGetNewestTopicsRequest(Action action = null)
        {
            // Clearing first makes the reply rebuild the list rather than merge into previously
            // loaded pages.
            _topicList.Clear();
            HttpNetworkManager.Instance.SendGetTopicsList(0, ARTICLE_NUM, action);
        }

        public void OpenCustomTopicPanel(int id)
        {
            aid = id;
            GUIFrontUIManager.Instance.OpenUI<UICtrlCustomPanel>();
        }

        public void SendCustomTopicRequest(int id)
        {

            HttpNetworkManager.Instance.SendCustomTopicRequest(id);
        }

        public void SendGetMoreTopicsRequest(Action action = null)
        {

            // Cursor is the id of the last held topic, or 0 when none are held, the same start
            // value the newest-page request sends.
            int aid = _topicList.Count>0?_topicList[_topicList.Count - 1].id : 0;
            HttpNetworkManager.Instance.SendGetTopicsList(aid, ARTICLE_NUM, action);
        }
        #endregion

        public override void Clear()
        {
        }

        public void InitData()
        {
            _topicList.Clear();
            string s = LocalCacheManager.GetLocalInfo("INDEXTOPIC");
            // An empty cache leaves the list cleared; otherwise the deserialized list replaces the
            // field object outright.
            if (!string.IsNullOrEmpty(s))
            {
                List<PopularTopicInfo> list = JsonMapper.ToObject<List<PopularTopicInfo>>(s);
                 _topicList = list;
            }
        }
    }

}
