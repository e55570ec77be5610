/*
 * Reads the qid and aid integers from the response and hands the decoded message to
 * CommentData.UpdateAcceptAnswer for processing.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(84)]
	public class PK_SC_AcceptAnswerSuccess : BaseHttpResponse
	{
		public int qid;

		public int aid;

		public PK_SC_AcceptAnswerSuccess()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.qid = base.getInt(res, "qid");
			this.aid = base.getInt(res, "aid");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.CommentData.UpdateAcceptAnswer(this);
		}
	}
}
