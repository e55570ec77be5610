/*
 * Decodes one EComment from the response's comment object and passes the message to
 * CommentData.UpdateComment.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(18)]
	public class PK_SC_AddComment : BaseHttpResponse
	{
		public EComment comment;

		public PK_SC_AddComment()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			// A fresh EComment is built on every decode, so each message owns its own comment
			// object.
			this.comment = new EComment();
			JsonData json = base.getJson(res, "comment");
			this.comment.DecodeJson(json);
			this.UpdateCommentList(this.comment);
		}

		public void UpdateCommentList(EComment c)
		{
			List<EComment> subCommentsList = c.SubCommentsList;
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.CommentData.UpdateComment(this);
		}
	}
}
