/*
 * Holds one day's large-trade summary, filled from a JSON response: the count and turnover of
 * large trades beside the whole market's count and turnover.
 */
using UnityEngine;
namespace E
{
	public class ElargeSingleInfo : BaseHttpResponse
	{
		//大额单量
		public int count;
		//当天大盘成交量
		public int totalcount;
		//大额成交额
		public float turnover;
		//日成交额
		public float totalturnover;
		public ElargeSingleInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.count  = this.getInt(res, "bigcount");
			this.totalcount  = this.getInt(res, "totalcount");
			this.turnover  = this.getFloat(res, "bigprice");
			this.totalturnover = this.getFloat(res, "totalprice");
		}
	}
}
