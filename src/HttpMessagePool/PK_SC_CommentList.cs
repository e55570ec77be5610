/*
 * Decodes a page of comments and a separate hot list. It flattens each comment's chain of nested
 * comments into NewList, reads the paging, count, state and order fields, and passes the message
 * to CommentData.UpdateComments.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(31)]
	public class PK_SC_CommentList : BaseHttpResponse
	{
		public bool hasMore;

		public int commentCount;

		public EContentType orderType;

		public int orderId;

		public DashangState state;

		public List<EComment> NewList = new List<EComment>();

		public List<EComment> NewHotList = new List<EComment>();

		public PK_SC_CommentList()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "comments");
			if (json != null)
			{
				for (int i = 0; i < json.Count; i++)
				{
					EComment eComment = new EComment();
					// Before DecodeJson runs, each top-level entry is preset to grade 0 with no
					// parent.
					eComment.grade = 0;
					eComment.gradeId = 0;
					eComment.gradeType = EContentType.None;
					eComment.DecodeJson(json[i]);
					this.NewList.Add(eComment);
					this.UpdateCommentList(eComment);
				}
			}
			JsonData json2 = base.getJson(res, "newhotComments");
			if (json2 != null)
			{
				for (int j = 0; j < json2.Count; j++)
				{
					EComment eComment2 = new EComment();
					eComment2.isHot = true;
					eComment2.DecodeJson(json2[j]);
					this.NewHotList.Add(eComment2);
				}
			}
			this.hasMore = (base.getInt(res, "hasMore") > 0);
			this.commentCount = base.getInt(res, "commentCount");
			this.state = (DashangState)base.getInt(res, "state");
			this.orderType = (EContentType)base.getInt(res, "type");
			this.orderId = base.getInt(res, "id");
		}

		/// <summary>
		/// Walks the chain c.comment, c.comment.comment and onward. A link whose gradeType, gradeId
		/// and id match an entry already in NewList is copied into that entry. Any other link is
		/// appended as grade 1 under the top comment's id, and flog numbers the new links from 1.
		/// Example: for top comment 7 with chain A then B, where neither is listed, A gets flog 1
		/// and B gets flog 2, both with gradeId 7.
		/// </summary>
		public void UpdateCommentList(EComment c)
		{
			List<EComment> subCommentsList = c.SubCommentsList;
			int id = c.id;
			c = c.comment;
			int num = 0;
			while (c != null)
			{
				bool flag = true;
				foreach (EComment current in this.NewList)
				{
					if (c.gradeType == current.gradeType && c.gradeId == current.gradeId && c.id == current.id)
					{
						flag = false;
						current.Copy(c);
						break;
					}
				}
				if (flag)
				{
					c.flog = num + 1;
					c.grade = 1;
					c.gradeType = EContentType.Comment;
					c.gradeId = id;
					this.NewList.Add(c);
					num++;
				}
				c = c.comment;
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.CommentData.UpdateComments(this);
		}
	}
}
