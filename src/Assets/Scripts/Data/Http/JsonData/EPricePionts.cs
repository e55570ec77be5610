/** 大盘实时交易数据接口 */

namespace E
{
	public class EPricePionts : BaseHttpResponse
	{
		/// <summary>
		/// DecodeJson does not set Id, so it stays 0 unless assigned elsewhere.
		/// </summary>
		public int Id;
		
		public float price;

		public int count;

		public float percent;
		
		public EPricePionts()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.price  = this.getFloat(res, "price");
			// count comes from dealcount, and percent comes from rate.
			this.count  = this.getInt(res, "dealcount");
			this.percent  = this.getFloat(res, "rate");
		}
		
	}
}
