/*
 * Decodes the rates array into ChangeRate entries and reads dzpid, then passes the message to
 * MarketData.UpdateChangeRateRanking.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(14)]
	public class PK_SC_ChangeRateRanking : BaseHttpResponse
	{
		public int dzpid;

		public List<ChangeRate> list = new List<ChangeRate>();

		public PK_SC_ChangeRateRanking()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "rates");
			// Entries keep the order of the rates array, so list index i matches array index i.
			for (int i = 0; i < json.Count; i++)
			{
				ChangeRate changeRate = new ChangeRate();
				changeRate.DecodeJson(json[i]);
				this.list.Add(changeRate);
			}
			this.dzpid = base.getInt(res, "dzpid");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateChangeRateRanking(this);
		}
	}
}
