/*
 * Decodes an optional EActivity from resp and a time value, then passes the message to
 * MarketData.UpdateFullGuanggao.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(73)]
	public class PK_SC_FullGuanggaoImage : BaseHttpResponse
	{
		public EActivity resp;

		public int time;

		public PK_SC_FullGuanggaoImage()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "resp");
			// With no resp object, resp and time both keep their defaults of null and 0.
			if (json == null)
			{
				return;
			}
			this.resp = new EActivity();
			this.resp.DecodeJson(json);
			this.time = base.getInt(res, "time");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateFullGuanggao(this);
		}
	}
}
