/*
 * Decodes the infos array into DetailDataInfo entries and a hasmore flag, then passes the message
 * to MarketData.UpdateDetailDataInfo.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(33)]
	public class PK_SC_DetailDataInfo : BaseHttpResponse
	{
		public bool hasMore;

		public List<DetailDataInfo> detailDataInfo = new List<DetailDataInfo>();

		public PK_SC_DetailDataInfo()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "infos");
			for (int i = 0; i < json.Count; i++)
			{
				DetailDataInfo detailDataInfo = new DetailDataInfo();
				detailDataInfo.DecodeJson(json[i]);
				this.detailDataInfo.Add(detailDataInfo);
			}
			// This message reads the lowercase hasmore key, unlike the responses that use hasMore.
			this.hasMore = base.getBool(res, "hasmore");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateDetailDataInfo(this);
		}
	}
}
