/*
 * Pairs a GoodsMarketInfo with a float change rate. Each DecodeJson call decodes the nested info
 * object into a new GoodsMarketInfo instance.
 */
using LitJson ;

namespace E
{
    public class ChangeRate : BaseHttpResponse
    {
        public GoodsMarketInfo info ;
        public float changerate; 
        public override void DecodeJson(JsonData res)
        {
            JsonData json = getJson(res, "info");
            info = new GoodsMarketInfo() ;
            info.DecodeJson(json);
            changerate = getFloat(res, "changerate");
        }
    }
}
