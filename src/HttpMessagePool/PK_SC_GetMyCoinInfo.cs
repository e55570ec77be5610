/*
 * Reads issignin into isRegister, num into coinNum and panel into num, then passes the message to
 * UserData.UpdateMyCoin.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(77)]
	public class PK_SC_GetMyCoinInfo : BaseHttpResponse
	{
		public bool isRegister;

		public int coinNum;

		public int num;

		public PK_SC_GetMyCoinInfo()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.isRegister = base.getBool(res, "issignin");
			this.coinNum = base.getInt(res, "num");
			this.num = base.getInt(res, "panel");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.UserData.UpdateMyCoin(this);
		}
	}
}
