/*
 * Decodes the goods array into GoodsMarketInfo entries and passes the message to
 * MarketData.UpdateDzpMarketIndex.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(7)]
	public class PK_SC_GetAllMarketIndexGoods : BaseHttpResponse
	{
		public List<GoodsMarketInfo> goods = new List<GoodsMarketInfo>();

		public PK_SC_GetAllMarketIndexGoods()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "goods");
			for (int i = 0; i < json.Count; i++)
			{
				GoodsMarketInfo goodsMarketInfo = new GoodsMarketInfo();
				// Unlike the Dzp goods message, elements are decoded here without a null check, so
				// each array element yields one entry.
				goodsMarketInfo.DecodeJson(json[i]);
				this.goods.Add(goodsMarketInfo);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateDzpMarketIndex(this);
		}
	}
}
