/*
 * Pairs a GoodsMarketInfo, decoded from the nested info object into a new instance, with a topdown
 * float.
 */
namespace E
{
	public class FiveMinTopDown : BaseHttpResponse
	{
		public GoodsMarketInfo info;
		public float topdown;
		public FiveMinTopDown()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			LitJson.JsonData json = getJson(res, "info");
			info = new GoodsMarketInfo();
			info.DecodeJson(json);

			this.topdown = this.getFloat(res, "topdown");
		}
	}
}
