/*
 * Caches comment, answer and DashangState data per content type and item id, filled from server
 * replies and read by UI code. Server messages arrive through the Update methods, which merge
 * incoming items into per-(type, id) lists by matching ids, record has-more flags and counts, and
 * then broadcast named messages so views refresh. When an item is already cached, the incoming
 * data is copied into the existing object rather than replacing it, so references held elsewhere
 * stay current. The Send methods build paging cursors from the cached lists (the id of the last
 * cached item, or 0 for a first page) and pass them to HttpNetworkManager. The list getters create
 * empty entries on first use, so callers always get the live stored list that later updates fill.
 */
using System;
using System.Collections.Generic;

namespace E
{
    [Serializable]
    public class CommentData : DataBase
    {

        /// <summary>
        /// Item id and type from the previous SendGetNewCommentList call, recorded by
        /// ReturnCommentClear so the next returning call can clear that item's id list.
        /// </summary>
        private int cachid ;
        private EContentType cachType; 
		
		public void UpdateAnswerSuccess(PK_SC_AnswerSuccess msg)
		{
			if(msg == null)
				return;
			// The loop does not stop at the first match, so every question entry with this qid
			// gets the new answer count.
			foreach(var v in AppManager.Instance.MarketData.AllQuestion)
			{
				if(v.qid == msg.qid)
				{
					v.answerNum = msg.num;
				}
			}
			Messenger<int>.Broadcast("UpdateAnswerNum",msg.qid);
			Messenger.Broadcast("SendAnswerSuccess");
			Messenger<int,int>.Broadcast("UpdateAnswerSuccess",msg.qid,msg.num);
            // The tips panel is closed only after the broadcasts; a null message returns early and
            // leaves it open.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
		}
        /// <summary>
        /// 更新动态里别人的回答
        /// </summary>
        public void UpdateInterlocutionArticleList(PK_SC_InterlocutionArticle msg)
        {
            // A qid of 0 means the reply carries no question, so the stored Interlocution and
            // OnUpdateMyQuestion listeners are left alone.
            if (msg.question.qid != 0)
            {
                MarketManager.Instance.Interlocution = msg.question;
                Messenger.Broadcast("OnUpdateMyQuestion");
            }
            for (var n = 0; n < msg.list.Count; n++)
            {
                var v = msg.list[n];
                // GetAnswerList creates the list on first use and returns the same stored list on
                // every pass, so all answers merge into one list.
                var list = GetAnswerList(msg.questionId);

                // Merge by aid: a known answer has its fields copied into the cached object, and
                // an unknown one is appended.
                var b = true;
                for (var i = 0; i < list.Count; i++)
                {
                    if (list[i].aid == v.aid)
                    {
                        b = false;
                        list[i].Copy(v);
                        break;
                    }
                }
                if (b)
                    list.Add(v);
                // Sorting runs once, after the last answer is merged, in descending timeInfo order
                // (o2 compared to o1). An empty reply list skips both the merge and the sort.
                if (n == msg.list.Count - 1)
                    list.Sort((o1, o2) => o2.timeInfo.CompareTo(o1.timeInfo));
            }
            // The has-more flag is overwritten for this question on every reply, including one
            // with no answers.
            if (_answerMore.ContainsKey(msg.questionId))
                _answerMore[msg.questionId] = msg.hasMore;
            else _answerMore.Add(msg.questionId, msg.hasMore);
            Messenger.Broadcast("OnUpdateOtherAnswerList");
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }
        /// <summary>
        /// 发送获取回答列表
        /// </summary>
        public void SendGetInterlocutionArticle(int questionId, Action action = null)
        {
            // An aid of 0 requests the first page of COMMENT_NUM answers. This call passes false
            // where SendDongtaiInterlocutionArticle passes true.
            HttpNetworkManager.Instance.SendGetInterlocutionArticle(questionId, 0, COMMENT_NUM, false, action);
        }

        public void SendDongtaiInterlocutionArticle(int qid, int aid, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetInterlocutionArticle(qid, aid, COMMENT_NUM, true, action);
        }


        public void SendGetMoreInterlocutionArticle(int questionId, Action action = null)
        {
            // The cursor is the aid of the last cached answer, which is the oldest after the
            // timeInfo sort, or 0 when none are cached. The indexer needs an existing entry for
            // questionId, such as one created by GetAnswerList or an earlier reply.
            var aid = _answerDic[questionId].Count > 0 ? _answerDic[questionId][_answerDic[questionId].Count - 1].aid : 0;
            HttpNetworkManager.Instance.SendGetInterlocutionArticle(questionId, aid, COMMENT_NUM, false, action);
        }

        /// <summary>
        /// Broadcasts only; no cached answer or question is changed here.
        /// </summary>
        public void UpdateAcceptAnswer(PK_SC_AcceptAnswerSuccess msg)
        {
            if (msg == null)
                return;
            Messenger<int>.Broadcast("UpdateQuestionAcceptSuccess", msg.qid);
            Messenger<int, int>.Broadcast("UpdateAcceptAnswerSuccess", msg.qid, msg.aid);
        }

        /// <summary>
        /// Creates the outer and inner entries on first use and returns the stored list itself, so
        /// Clear or Add by a caller changes the cache. Holds only comments with gradeId 0, as
        /// filled by UpdateOneComment.
        /// </summary>
        public List<EComment> GetCommentList(EContentType type, int articleid)
        {
            if (!_commentDic.ContainsKey(type))
            {
                _commentDic[type] = new Dictionary<int, List<EComment>>();
            }
            var _dic = _commentDic[type];
            if (!_dic.ContainsKey(articleid))
            {
                _dic[articleid] = new List<EComment>();
            }
            return _dic[articleid];
        }

        /// <summary>
        /// Uses the same on-demand creation over the grade store, which receives every comment in a
        /// reply whatever its gradeId, plus comments inserted at the front by AddOneComment.
        /// </summary>
        public List<EComment> GetGradeCommentList(EContentType type, int articleid)
        {
            if (!_commentGradeDic.ContainsKey(type))
            {
                _commentGradeDic[type] = new Dictionary<int, List<EComment>>();
            }
            var _dic = _commentGradeDic[type];
            if (!_dic.ContainsKey(articleid))
            {
                _dic[articleid] = new List<EComment>();
            }
            return _dic[articleid];
        }

        /// <summary>
        /// Keyed by an int type rather than EContentType. SendGetNewCommentList empties this whole
        /// store for every type at once.
        /// </summary>
        public List<EComment> GetUpCommentList(int type, int id)
        {
            if (!_upCommentDic.ContainsKey(type))
            {
                _upCommentDic[type] = new Dictionary<int, List<EComment>>();
            }
            var _dic = _upCommentDic[type];
            if (!_dic.ContainsKey(id))
            {
                _dic[id] = new List<EComment>();
            }
            return _dic[id];
        }

        /// <summary>
        /// Returns false when either the type or the id has never been recorded.
        /// </summary>
        public bool GetMoreUpComment(int type, int id)
        {
            if (!_upCommentHasMoreDic.ContainsKey(type)||!_upCommentHasMoreDic[type].ContainsKey(id))
            {
                return false;
            }
            return _upCommentHasMoreDic[type][id];
        }
        /// <summary>
        /// Records the has-more flag for (type, id), creating entries as needed. The last call
        /// wins.
        /// </summary>
        public void GetHasMoreComment(int type, int id, bool b)
        {
            if (!_upCommentHasMoreDic.ContainsKey(type))
                _upCommentHasMoreDic.Add(type, new Dictionary<int, bool>());
            var _dic = _upCommentHasMoreDic[type];
            if (!_dic.ContainsKey(id))
                _dic.Add(id, b);
            _dic[id] = b;
        }
        
        public List<EComment> GetWonderfulCommentList(EContentType type, int articleid)
        {
            if (!_wonderfulCommentDic.ContainsKey(type))
            {
                _wonderfulCommentDic[type] = new Dictionary<int, List<EComment>>();
            }
            var _dic = _wonderfulCommentDic[type];
            if (!_dic.ContainsKey(articleid))
            {
                _dic[articleid] = new List<EComment>();
            }
            return _dic[articleid];
        }


        /// <summary>
        /// Returns null for an unknown id. The index is filled only when UpdateOneComment or
        /// UpdateWonderfulComment add a new entry.
        /// </summary>
        public EComment GetCommentByID(int commentid)
        {
            if (_commentidDic.ContainsKey(commentid))
            {
                return _commentidDic[commentid];
            }
            return null;
        }

        /// <summary>
        /// Defaults to false when UpdateComments has not yet stored a flag for this item.
        /// </summary>
        public bool GetMoreComment(EContentType type, int articleid)
        {
            if (!_commenthasMoreDic.ContainsKey(type)||!_commenthasMoreDic[type].ContainsKey(articleid))
            {
                return false;
            }
            return _commenthasMoreDic[type][articleid];
        }

        /// <summary>
        /// Defaults to 0 until UpdateComments or UpdateComment record a count.
        /// </summary>
        public int GetCommentCount(EContentType type, int articleid)
        {
            if (!_commentCountDic.ContainsKey(type) || !_commentCountDic[type].ContainsKey(articleid))
            {
                return 0;
            }
            return _commentCountDic[type][articleid];
        }

        /// <summary>
        /// Unknown items report UnDashang.
        /// </summary>
        public DashangState GetDashangState(EContentType type, int articleid)
        {
            if (!_dashangDic.ContainsKey(type) || !_dashangDic[type].ContainsKey(articleid))
            {
                return DashangState.UnDashang;
            }
            return _dashangDic[type][articleid];
        }
        /// <summary>
        /// Page size for a reload. When returning to an item with recorded ids, it is the number of
        /// ids seen, but never less than COMMENT_NUM. For example, 23 recorded ids gives 23, 4
        /// gives 10, and a call that is not returning gives 10.
        /// </summary>
        public int ReturnCommentNumByBack(EContentType type, int orderid,bool isreturn)
        {
            if (_commentNum.ContainsKey(type) && _commentNum[type].ContainsKey(orderid) && isreturn)
            {
                if (_commentNum[type][orderid].Count < COMMENT_NUM)
                {
                    return COMMENT_NUM;
                }
                return _commentNum[type][orderid].Count;
            }
            return COMMENT_NUM;
        }
        public void ReturnCommentClear(EContentType type, int orderid, bool isreturn)
        {
            //如果是返回 并且两次不一样 清除上一次的数据
            if (cachType == type && cachid != orderid && _commentNum.ContainsKey(type) && _commentNum[type].ContainsKey(cachid) && isreturn)
            {
                // Runs only for the same type and a different item. For example, returning to item
                // 8 after item 5 clears item 5's recorded ids.
                _commentNum[type][cachid].Clear();
            }
            // The last type and id are recorded whether or not isreturn is set.
            cachType = type;
            cachid = orderid;

        }
        /// <summary>
        /// Increments the count for the comment's type and orderId, starting from 0.
        /// UpdatePinglunCount is broadcast even when the reply has no comment.
        /// </summary>
        public void UpdateComment(PK_SC_AddComment msg)
        {
            if (msg.comment != null)
            {
                if (!_commentCountDic.ContainsKey(msg.comment.type))
                    _commentCountDic.Add(msg.comment.type, new Dictionary<int, int>());
                var _commentCount = _commentCountDic[msg.comment.type];
                if (!_commentCount.ContainsKey(msg.comment.orderId))
                    _commentCount.Add(msg.comment.orderId, 0);
                _commentCount[msg.comment.orderId]++;
            }

            Messenger.Broadcast("UpdatePinglunCount");
        }

        /// <summary>
        /// Creates the type entry if needed, then sets or overwrites the state for this id.
        /// </summary>
        public void UpdateDaShangState(EContentType type, int id, DashangState state)
        {
            if (!_dashangDic.ContainsKey(type))
                _dashangDic.Add(type, new Dictionary<int, DashangState>());
            var _dic = _dashangDic[type];
            if (!_dic.ContainsKey(id))
                _dic.Add(id, state);
            else _dic[id] = state;
        }

        /// <summary>
        /// Applies one comment page. It stores the DashangState, merges the hot list into the
        /// wonderful store, and merges every new comment into the grade store (those with gradeId 0
        /// also go into the main list). It then records has-more, the total count and the seen ids,
        /// and broadcasts a refresh chosen by content type.
        /// </summary>
        public void UpdateComments(PK_SC_CommentList msg)
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            // The DashangState is keyed by the reply's orderType and orderId, so it is stored even
            // when both lists are empty.
            if (!_dashangDic.ContainsKey(msg.orderType))
                _dashangDic.Add(msg.orderType, new Dictionary<int, DashangState>());
            var dashangstateDic = _dashangDic[msg.orderType];
            if (!dashangstateDic.ContainsKey(msg.orderId))
                dashangstateDic.Add(msg.orderId, msg.state);
            else dashangstateDic[msg.orderId] = msg.state;
            Messenger<EContentType,int>.Broadcast("UpdateDashangState", msg.orderType,msg.orderId);
            for (int i = 0; i < msg.NewHotList.Count; i++)
            {
                var item = msg.NewHotList[i];
                UpdateWonderfulComment(item);
                
            }
            for (int i = 0; i < msg.NewList.Count; i++)
            {
                var item = msg.NewList[i];
                UpdateGradeComment(item);
                // Only top-level comments (gradeId 0) reach the main list and the id index.
                if (item.gradeId == 0)
                {
                    
                    UpdateOneComment(item);
                }

                // Has-more and the total count are keyed by the last comment's type and orderId.
                // An empty NewList updates neither.
                if (i == msg.NewList.Count-1)
                {
                    if (!_commenthasMoreDic.ContainsKey(item.type))
                        _commenthasMoreDic.Add(item.type, new Dictionary<int, bool>());
                    var _dic = _commenthasMoreDic[item.type];
                    if (!_dic.ContainsKey(item.orderId))
                        _dic.Add(item.orderId, msg.hasMore);
                    _dic[item.orderId] = msg.hasMore;
                    if (!_commentCountDic.ContainsKey(item.type))
                        _commentCountDic.Add(item.type, new Dictionary<int, int>());
                    var _commentCount = _commentCountDic[item.type];
                    if (!_commentCount.ContainsKey(item.orderId))
                        _commentCount.Add(item.orderId, msg.commentCount);
                    _commentCount[item.orderId] = msg.commentCount;
                }
            }
            // Records each comment id once per (type, orderId), in arrival order. The length of
            // this list becomes the reload size in ReturnCommentNumByBack.
            for (int i = 0; i < msg.NewList.Count; i++)
            {
                if (!_commentNum.ContainsKey(msg.NewList[i].type))
                    _commentNum.Add(msg.NewList[i].type, new Dictionary<int, List<int>>());
                var _dic = _commentNum[msg.NewList[i].type];
                if (!_dic.ContainsKey(msg.NewList[i].orderId))
                    _dic.Add(msg.NewList[i].orderId, new List<int>());
                var _numdic = _dic[msg.NewList[i].orderId];
                var _b = true;
                for (int j = 0; j < _numdic.Count; j++)
                {
                    if (_numdic[j] == msg.NewList[i].id)
                    {
                        _b = false;
                    }
                }
                if (_b)
                {
                    _numdic.Add(msg.NewList[i].id);
                }
            }
            // The refresh message depends on the first comment's type. An empty list, or a type
            // not listed here, broadcasts nothing.
            if (msg.NewList.Count > 0 && msg.NewList[0] != null)
            {
                if (msg.NewList[0].type == EContentType.Artical)
                {
                    Messenger.Broadcast("OnUpdateInformationArticleComment");
                }
                else if (msg.NewList[0].type == EContentType.DavArtical)
                {
                    Messenger.Broadcast("OnUpdateVArticleComment");
                }
                else if (msg.NewList[0].type == EContentType.Goods)
                {
                    Messenger.Broadcast("OnUpdateGoodsMarketComment");
                }
                else if (msg.NewList[0].type == EContentType.Comment)
                {
					Messenger.Broadcast("OnUpdateCommentComment");
                }
                else if (msg.NewList[0].type == EContentType.Dongtai)
                {
                    Messenger.Broadcast("OnUpdateDongtaiArticleComment");
                }else if (msg.NewList[0].type == EContentType.Interlocution)
                {
                    Messenger.Broadcast("OnUpdateInterlocutionArticleComment");
                }else if (msg.NewList[0].type == EContentType.Answer)
                {
                    Messenger.Broadcast("OnUpdateAnswerArticleComment");
                }
            }

        }



        /// <summary>
        /// Ids missing from the id index are ignored, and no broadcast is sent for them.
        /// </summary>
        public void UpdateLikeInfo(PK_SC_UpdateLikeInfo msg)
        {
            if (_commentidDic.ContainsKey(msg.id))
            {
                var item = _commentidDic[msg.id];
                item.ispoint = msg.isLike;
                item.pointNum = msg.num;
                Messenger<int>.Broadcast("OnCommentLikeUpdate", msg.id);
            }
        }
        /// <summary>
        /// An answer must match both the content type (pt) and the aid. The broadcast is sent
        /// whenever the question has a cached list, even if no answer matched.
        /// </summary>
        public void UpdateAnswerLikeInfo(PK_SC_UpdateLikeInfo msg)
        {
            if (_answerDic.ContainsKey(msg.qid))
            {
                var list = _answerDic[msg.qid];
                foreach (var v in list)
                {
                    if (v.type==msg.pt&&v.aid==msg.id)
                    {
                        v.pointnum = msg.num;
                        v.ispoint = msg.isLike;
                    }
                }
                Messenger<EContentType,int,int>.Broadcast("OnAnswerLikeUpdate", msg.pt, msg.qid, msg.id);
            }
        }
        public void SendComment(EContentType type, int articleid, string comment, int md = 0, bool isInterlocution=false, Action action = null)
        {
            HttpNetworkManager.Instance.SendAddArticleCommentRequest(type, articleid, comment, md, isInterlocution,action);
        }


        /// <summary>
        /// Empties the cached main list first, then requests from cursor 0, so the reply rebuilds
        /// the list from the start.
        /// </summary>
        public void SendGetAnswerCommentList(EContentType type, int articleid, int num, Action action = null)
        {
            var _commentlist = GetCommentList(type, articleid);
            _commentlist.Clear();
            HttpNetworkManager.Instance.SendGetCommentsRequest(type, articleid, 0, num,false,null);
        }

        public void SendGetCommentList(EContentType type, int articleid, int num, Action action = null)
        {
            var _commentlist = GetCommentList(type, articleid);
            // The cursor is the id of the last cached comment, or 0 when the list is empty.
            var _orderid = _commentlist.Count > 0 ? _commentlist[_commentlist.Count-1].id : 0;
            HttpNetworkManager.Instance.SendGetCommentsRequest(type, articleid, _orderid, num, false, action);
        }
        /// <summary>
        /// Resets this item's main, wonderful and grade lists, and clears the up-comment lists for
        /// every type.
        /// </summary>
        public void SendGetNewCommentList(EContentType type, int articleid, int num, Action action = null)
        {
            var _commentlist = GetCommentList(type, articleid);
            _commentlist.Clear();
            var wfcomment = GetWonderfulCommentList(type, articleid);
            wfcomment.Clear();
            //添加楼梯层的评论清除
            var _commentlist1 = GetGradeCommentList(type, articleid);
            _commentlist1.Clear();
            _upCommentDic.Clear();
            // When reopening by return, the page size covers as many comments as were seen before
            // (at least COMMENT_NUM), so the list is refilled in one request.
            var _orderid = AppManager.Instance.CommentData.ReturnCommentNumByBack(type, articleid, InformationManager.Instance.OpenByReturn);
            HttpNetworkManager.Instance.SendGetCommentsRequest(type, articleid, 0, _orderid, InformationManager.Instance.OpenByReturn,action);
            // Runs last, so it compares against the item from the previous call before recording
            // this one.
            this.ReturnCommentClear(type, articleid, InformationManager.Instance.OpenByReturn);

        }

        public void SendCancelOrPointPraise(EContentType type, int id, bool isLike)
        {
            HttpNetworkManager.Instance.SendCancelOrPointPraise(id, isLike, type);
        }

        /// <summary>
        /// Page size for answers and comments, and the minimum reload size in
        /// ReturnCommentNumByBack.
        /// </summary>
        public const int COMMENT_NUM = 10;

        Dictionary<EContentType, Dictionary<int, bool>> _commenthasMoreDic = new Dictionary<EContentType, Dictionary<int, bool>>();
        Dictionary<EContentType, Dictionary<int, DashangState>> _dashangDic = new Dictionary<EContentType, Dictionary<int, DashangState>>();
        Dictionary<EContentType, Dictionary<int, bool>> _likeDic = new Dictionary<EContentType, Dictionary<int, bool>>();
        Dictionary<EContentType, Dictionary<int, int>> _commentCountDic = new Dictionary<EContentType, Dictionary<int, int>>();


        /// <summary>
        /// Ids of comments already received per type and item, with no duplicates.
        /// </summary>
        Dictionary<EContentType, Dictionary<int, List<int>>> _commentNum = new Dictionary<EContentType, Dictionary<int, List<int>>>();
        Dictionary<EContentType, Dictionary<int, List<EComment>>> _commentDic = new Dictionary<EContentType, Dictionary<int, List<EComment>>>();
        Dictionary<EContentType, Dictionary<int, List<EComment>>> _commentGradeDic = new Dictionary<EContentType, Dictionary<int, List<EComment>>>();
        Dictionary<EContentType, Dictionary<int, List<EComment>>> _wonderfulCommentDic = new Dictionary<EContentType, Dictionary<int, List<EComment>>>();
        /// <summary>
        /// Id index shared by the main and wonderful stores; the first object indexed for an id is
        /// kept.
        /// </summary>
        Dictionary<int, EComment> _commentidDic = new Dictionary<int, EComment>();
        Dictionary<int, Dictionary<int, List<EComment>>> _upCommentDic = new Dictionary<int, Dictionary<int, List<EComment>>>();
        Dictionary<int, Dictionary<int, bool>> _upCommentHasMoreDic = new Dictionary<int, Dictionary<int, bool>>();
        Dictionary<int,List<EAnswerInfo>> _answerDic = new Dictionary<int, List<EAnswerInfo>>(); 
		Dictionary<int,bool> _answerMore = new Dictionary<int, bool>(); 

        /// <summary>
        /// The setter replaces the whole map, so lists handed out earlier by GetAnswerList no
        /// longer belong to it.
        /// </summary>
        public Dictionary<int, List<EAnswerInfo>> AnswerDic
        {
            set
            {
                this._answerDic = value;
            }
        }
        

        /// <summary>
        /// Creates an empty list for an unseen question id and returns the stored list.
        /// </summary>
        public List<EAnswerInfo> GetAnswerList(int articleid)
        {
            if (!_answerDic.ContainsKey(articleid))
            {
                _answerDic[articleid] = new List<EAnswerInfo>();
            }
            return _answerDic[articleid];
        }
        
        /// <summary>
        /// Returns false until a reply for this question has recorded a flag.
        /// </summary>
        public bool GetAnswerHasMore(int articleid)
        {
            if (_answerMore.ContainsKey(articleid))
            {
                return _answerMore[articleid];
            }
            return false;
        }

        /// <summary>
        /// A known id has the new data copied into the existing object, and the id index is left as
        /// is. A new id is appended; if the index already holds that id (for example from the
        /// wonderful list), the data is copied into the indexed object instead of replacing it.
        /// </summary>
        private void UpdateOneComment(EComment item)
        {
            var _commentlist = GetCommentList(item.type, item.orderId);
            var b = true;
            for (int j = 0; j < _commentlist.Count; j++)
            {
                if (_commentlist[j].id == item.id)
                {
                    b = false;
                    _commentlist[j].Copy(item);
                    break;
                }
            }
            if (b)
            {
                _commentlist.Add(item);

                if (_commentidDic.ContainsKey(item.id))
                {
                    _commentidDic[item.id].Copy(item);
                }
                else
                {
                    _commentidDic.Add(item.id, item);
                }
            }
        }
        /// <summary>
        /// A match needs both id and gradeId, so the same id under a different gradeId becomes a
        /// separate entry.
        /// </summary>
        public void UpdateGradeComment(EComment item)
        {

            var _commentlist = GetGradeCommentList(item.type, item.orderId);
            var b = true;
            for (int j = 0; j < _commentlist.Count; j++)
            {
                if (_commentlist[j].id == item.id && _commentlist[j].gradeId == item.gradeId)
                {
                    b = false;
                    _commentlist[j].Copy(item);
                    break;
                }
            }
            if (b)
            {
                _commentlist.Add(item);
            }
        }
        /// <summary>
        /// Inserts at the front with no duplicate check, and does not touch the id index, counts or
        /// recorded ids.
        /// </summary>
        public void AddOneComment(EComment item)
        {
            var List = GetGradeCommentList(item.type, item.orderId);
            List.Insert(0, item);
        }

        /// <summary>
        /// Uses the same merge as UpdateOneComment, applied to the hot list.
        /// </summary>
        public void UpdateWonderfulComment(EComment item)
        {
            var _commentlist = GetWonderfulCommentList(item.type, item.orderId);
            var b = true;
            for (int j = 0; j < _commentlist.Count; j++)
            {
                if (_commentlist[j].id == item.id)
                {
                    b = false;
                    _commentlist[j].Copy(item);
                    break;
                }
            }
            if (b)
            {
                _commentlist.Add(item);
                if (_commentidDic.ContainsKey(item.id))
                {
                    _commentidDic[item.id].Copy(item);
                }
                else
                {
                    _commentidDic.Add(item.id, item);
                }
            }
        }

        public override void Clear()
        {
        }
    }
}
