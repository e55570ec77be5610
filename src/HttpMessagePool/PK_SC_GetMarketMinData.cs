/*
 * Decodes num, ydclosingprice, goodsid, an EMinDataType and a MinDeal list from data into private
 * fields behind read-only properties, then passes the message to MarketData.UpdateMinDealData.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(8)]
	public class PK_SC_GetMarketMinData : BaseHttpResponse
	{
		private float _ydclosingprice;

		private int _goodsid;

		private EMinDataType _type;

		private int _num;

		private List<MinDeal> deals = new List<MinDeal>();

		/// <summary>
		/// Num holds the num key as received, separate from Deals.Count.
		/// </summary>
		public int Num
		{
			get
			{
				return this._num;
			}
		}

		public float Ydclosingprice
		{
			get
			{
				return this._ydclosingprice;
			}
		}

		public int Goodsid
		{
			get
			{
				return this._goodsid;
			}
		}

		public List<MinDeal> Deals
		{
			get
			{
				return this.deals;
			}
		}

		public EMinDataType MinType
		{
			get
			{
				return this._type;
			}
		}

		public PK_SC_GetMarketMinData()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this._num = base.getInt(res, "num");
			this._ydclosingprice = base.getFloat(res, "ydclosingprice");
			this._goodsid = base.getInt(res, "goodsid");
			this._type = (EMinDataType)base.getInt(res, "type");
			JsonData json = base.getJson(res, "data");
			for (int i = 0; i < json.Count; i++)
			{
				MinDeal minDeal = new MinDeal();
				// MinDeal entries are decoded with Decode, not DecodeJson, unlike the other
				// element types in these messages.
				minDeal.Decode(json[i]);
				this.deals.Add(minDeal);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateMinDealData(this);
		}
	}
}
