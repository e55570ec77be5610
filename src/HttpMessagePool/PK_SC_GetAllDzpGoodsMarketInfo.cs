/*
 * Decodes the goods array into GoodsMarketInfo entries and forwards the message to
 * MarketData.UpdateDzpGoodsMarketInfo.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(9)]
	public class PK_SC_GetAllDzpGoodsMarketInfo : BaseHttpResponse
	{
		public List<GoodsMarketInfo> goods = new List<GoodsMarketInfo>();

		public PK_SC_GetAllDzpGoodsMarketInfo()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "goods");
			for (int i = 0; i < json.Count; i++)
			{
				GoodsMarketInfo goodsMarketInfo = new GoodsMarketInfo();
				// Null array elements are skipped, so goods can hold fewer entries than the array;
				// for example, 5 elements with one null give 4 entries.
				if (json[i] != null)
				{
					goodsMarketInfo.DecodeJson(json[i]);
					this.goods.Add(goodsMarketInfo);
				}
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateDzpGoodsMarketInfo(this);
		}
	}
}
