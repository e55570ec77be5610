/*
 * Reads only the state integer from the response and passes it, cast to EResult, to
 * UITipsManager.Instance.HandlerCommonMsg.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(1)]
	public class PK_SC_CommonMessage : BaseHttpResponse
	{
		private int state;

		private string content;

		public PK_SC_CommonMessage()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.state = base.getInt(res, "state");
		}

		public override void ProcessMsg()
		{
			UITipsManager.Instance.HandlerCommonMsg((EResult)this.state);
		}
	}
}
