/*
 * Models a comment whose replies arrive as a chain, with DecodeJson turning each nested comment
 * object into the next EComment held in this.comment. SubCommentsList and SubHotCommentsList walk
 * that chain and merge it into the list that AppManager.Instance.CommentData keeps for this id,
 * using kind 2 for ordinary comments and kind 1 for hot ones. When the merged list has three or
 * fewer entries, they ask CommentData for more. Copy refreshes a cached comment from a newly
 * decoded one, and UpDongtaiCopy fills a comment from an EDongtaiItem.
 */
using System;
using System.Collections.Generic;

namespace E
{
	public class EComment : BaseHttpResponse
	{
		public EComment comment;
		public EContentType type;
		public int orderId;
		/// <summary>
		/// Display position set by the sub-list getters: a matched entry gets its match order, and
		/// a new entry gets its position in the merged list.
		/// </summary>
		public int flog;
		public int grade;
		public EContentType gradeType;
		public int gradeId; //点击评论或者回复的ID
		public bool isHot;
		//评论的具体属性
		public int id;
		public string content;
		public int commentNum;
		public long publishtime;
		public int pointNum;
		public bool ispoint;
		public string username;
		public int image;
		public string adr;
		
		public int userid;
		public string dvimage;
		public bool v;
		public string newImage;
		public bool ar;
		public int dl = 1;
		public string upUserName;
		public int upUserId;
		public bool hasmore;

        public int power;

        public int registerduration;
        public int realname;
		public EComment()
		{
		}
		
		/// <summary>
		/// Each read has side effects: it rewrites flog on list entries, appends chain nodes to the
		/// list, updates this.hasmore and may send a request. Example: the list holds ids 5 and 7
		/// and the chain is 7 then 9. Node 7 matches and gets flog 1; node 9 is new and gets flog 3
		/// as the third entry. With three entries, the request is sent.
		/// </summary>
		public List<EComment> SubCommentsList
		{
			get
			{
				List<EComment> tempList = AppManager.Instance.CommentData.GetUpCommentList(2,this.id);
				EComment comment = this.comment;
				int index = 0;
				while(comment != null)
				{
					bool isSameComment = true;
					foreach(EComment eComment in tempList)
					{
						if(comment.id == eComment.id)
						{
							isSameComment = false;
							eComment.flog = index+1;
							index ++;
							// flog was set just above, and Copy does not overwrite it; Copy also
							// leaves grade, gradeType, gradeId, isHot and hasmore alone.
							eComment.Copy(comment);
							break;
						}
					}
					if(isSameComment)
					{
						comment.flog = tempList.Count+1;
						comment.grade = 1;
						comment.gradeType = EContentType.Comment;
						comment.gradeId = id;
						tempList.Add(comment);
					}
					// After the loop, this holds the hasmore flag of the last node in the chain.
					this.hasmore = comment.hasmore;
					comment = comment.comment;
				}
				//当数据不足4条，并且服务器没有返回hasmore字段时，发请求
				if(tempList.Count <= 3)
				{
					AppManager.Instance.CommentData.GetHasMoreComment(2,this.id,hasmore);
				}
				return tempList;
			}
		}
		/// <summary>
		/// Performs the same merge as SubCommentsList but against list kind 1. It marks every entry
		/// it touches as hot and keeps the hasmore flag in a local variable instead of
		/// this.hasmore.
		/// </summary>
		public List<EComment> SubHotCommentsList
		{
			get
			{
				List<EComment> tempList = AppManager.Instance.CommentData.GetUpCommentList(1,this.id);
				EComment comment = this.comment;
				int index = 0;
				bool isMore = false;
				while(comment != null)
				{
					bool isSameComment = true;
					foreach(EComment eComment in tempList)
					{
						if(comment.id == eComment.id)
						{
							isSameComment = false;
							eComment.flog = index+1;
							index ++;
							eComment.Copy(comment);
							eComment.isHot = true;
							break;
						}
					}
					if(isSameComment)
					{
						comment.flog = tempList.Count+1;
						comment.grade = 1;
						comment.gradeType = EContentType.Comment;
						comment.gradeId = id;
						comment.isHot = true;
						tempList.Add(comment);
					}
					isMore = comment.hasmore;
					comment = comment.comment;
				}
				//当数据不足4条，并且服务器没有返回hasmore字段时，发请求
				if(tempList.Count <= 3)
				{
					AppManager.Instance.CommentData.GetHasMoreComment(1,this.id,isMore);
				}
				return tempList;
			}
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.content  = this.getStr(res, "content");
			this.publishtime  = this.getLong(res, "publishtime");
			this.pointNum  = this.getInt(res, "pointNum");
			this.commentNum  = this.getInt(res, "commentNum");
			this.id  = this.getInt(res, "id");
			this.orderId = this.getInt(res, "orderId");
			this.ispoint  = this.getInt(res, "ispoint") > 0;
			this.username  = this.getStr(res, "username");
			this.type  = (EContentType)this.getInt(res, "type");
			// This recursion builds the reply chain, one level per nested comment object.
			LitJson.JsonData json = this.getJson(res, "comment");
			if (json != null)
			{
				
                this.comment = new EComment();
				this.comment.DecodeJson(json);
			}
			this.image  = this.getInt(res, "image");
			// adr, davimage and newimage are indexed directly, so those keys must exist with
			// non-null values or ToString fails.
			this.adr  = res["adr"].ToString();
			
			this.userid  = this.getInt(res, "userid");
			this.v  = this.getBool(res, "isdav");
			this.dvimage  = res["davimage"].ToString();
			this.dl  = this.getInt(res, "dl");
			this.newImage  = res["newimage"].ToString();
            this.ar = this.getBool(res, "ar");
			this.upUserName = this.getStr(res,"upUserName");
			this.upUserId = this.getInt(res,"upUserId");
			this.hasmore = this.getBool(res,"hasmore");
            this.power = this.getInt(res, "force");

            this.registerduration = this.getInt(res, "old");
            this.realname = this.getInt(res, "renzheng");
		}
		/// <summary>
		/// Shares the nested comment reference with the source, so both objects point at the same
		/// reply chain.
		/// </summary>
		public void Copy(EComment comment)
		{
			this.type  = comment.type;
			this.id  = comment.id;
			this.content  = comment.content;
			this.publishtime  = comment.publishtime;
			this.pointNum  = comment.pointNum;
			this.commentNum  = comment.commentNum;
			this.ispoint  = comment.ispoint;
			this.username  = comment.username;
			this.orderId  = comment.orderId;
			this.comment = comment.comment;
			this.image = comment.image;
			this.adr = comment.adr;
			this.v = comment.v;
			this.dvimage = comment.dvimage;
			this.dl = comment.dl;
			this.newImage = comment.newImage;
            this.ar = comment.ar;
			this.upUserName = comment.upUserName;
			this.upUserId = comment.upUserId;
            this.power = comment.power;

            this.registerduration = comment.registerduration;
            this.realname = comment.realname;
		}
		/// <summary>
		/// Fills the fields that a comment shares with a feed item, taking upUserName from the
		/// item's linkUserName; all other fields keep their values.
		/// </summary>
		public void UpDongtaiCopy(EDongtaiItem info)
		{
			this.id  = info.id;
			this.username  = info.username;
			this.adr = info.adr;
			this.content  = info.content;
			this.publishtime  = info.publishtime;
            this.power = info.power;
            this.registerduration = info.registerduration;
            this.commentNum = info.commentNum;
            this.realname = info.realname;
			this.upUserName = info.linkUserName;
		}
	}
}
