/*
 * Reads yescloseprice, buy and sell, an ElargeSingleInfo from the bd object and an ELargeSingle
 * list from infos, then passes the message to MarketData.UpdateLargeSingleInfo.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(89)]
	public class PK_SC_GetLargeSingle : BaseHttpResponse
	{
		public float yescloseprice;

		public int buy;

		public int sell;

		public List<ELargeSingle> list = new List<ELargeSingle>();

		public ElargeSingleInfo largesingleinfo = new ElargeSingleInfo();

		public PK_SC_GetLargeSingle()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.yescloseprice = base.getFloat(res, "yescloseprice");
			this.buy = base.getInt(res, "buy");
			this.sell = base.getInt(res, "sell");
			// bd is read through LitJson's indexer rather than getJson, so the response must
			// contain it. largesingleinfo is created along with the object, not on each decode.
			this.largesingleinfo.DecodeJson(res["bd"]);
			JsonData json = base.getJson(res, "infos");
			for (int i = 0; i < json.Count; i++)
			{
				ELargeSingle eLargeSingle = new ELargeSingle();
				eLargeSingle.DecodeJson(json[i]);
				this.list.Add(eLargeSingle);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateLargeSingleInfo(this);
		}
	}
}
