/*
 * Reads the num integer from the response and forwards the message to
 * UserData.UpdateExchangeHBGoodsMessage.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(101)]
	public class PK_SC_Exchange : BaseHttpResponse
	{
		public int num;

		public PK_SC_Exchange()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.num = base.getInt(res, "num");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.UserData.UpdateExchangeHBGoodsMessage(this);
		}
	}
}
