/*
 * Reads the qid and num integers from the response, then passes the decoded message to
 * CommentData.UpdateAnswerSuccess.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(92)]
	public class PK_SC_AnswerSuccess : BaseHttpResponse
	{
		public int qid;

		public int num;

		public PK_SC_AnswerSuccess()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.qid = base.getInt(res, "qid");
			this.num = base.getInt(res, "num");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.CommentData.UpdateAnswerSuccess(this);
		}
	}
}
