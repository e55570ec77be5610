/*
 * Decodes the list array into MarketMentCapitalInfo entries and passes the message to
 * MarketData.UpdateMarketMentCapital.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(96)]
	public class PK_SC_GetMarketMentCapital : BaseHttpResponse
	{
		public List<MarketMentCapitalInfo> infoList = new List<MarketMentCapitalInfo>();

		public PK_SC_GetMarketMentCapital()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			// Only list is read; each element becomes one entry in infoList, in response order.
			for (int i = 0; i < json.Count; i++)
			{
				MarketMentCapitalInfo marketMentCapitalInfo = new MarketMentCapitalInfo();
				marketMentCapitalInfo.DecodeJson(json[i]);
				this.infoList.Add(marketMentCapitalInfo);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateMarketMentCapital(this);
		}
	}
}
