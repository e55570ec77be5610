/*
 * Decodes a goods id and a list of KDealData entries, exposed through read-only properties, and
 * passes the message to MarketData.UpdateKDealData.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(2)]
	public class PK_SC_GetMarketKData : BaseHttpResponse
	{
		private int _goodsid;

		private List<KDealData> datas = new List<KDealData>();

		public int Goodsid
		{
			get
			{
				return this._goodsid;
			}
		}

		public List<KDealData> Datas
		{
			get
			{
				return this.datas;
			}
		}

		public PK_SC_GetMarketKData()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this._goodsid = base.getInt(res, "goodsId");
			// datas is read with LitJson's indexer rather than getJson, so the response must
			// contain that key.
			JsonData jsonData = res["datas"];
			for (int i = 0; i < jsonData.Count; i++)
			{
				KDealData kDealData = new KDealData();
				kDealData.DecodeJson(jsonData[i]);
				this.datas.Add(kDealData);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateKDealData(this);
		}
	}
}
