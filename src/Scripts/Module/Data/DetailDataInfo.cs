/*
 * Deal record decoded from JSON, with the dealtime, dealprice and dealcount keys filling time,
 * price and count.
 */
using LitJson ;

namespace E
{
    public class DetailDataInfo : BaseHttpResponse
    {
        /// <summary>
        /// 物品ID
        /// </summary>
        public int goodsId ;
        /// <summary>
        /// 时间
        /// </summary>
        public long time ;
        /// <summary>
        /// 成交价
        /// </summary>
        public float price ;
        /// <summary>
        /// 成交量
        /// </summary>
        public int count ;
        /// <summary>
        /// 顺序
        /// </summary>
        public int index ;
        public int id ;
        /// <summary>
        /// DecodeJson does not set index, so it is 0 after decoding a new instance. id and goodsId
        /// come from the id and goodsid keys.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            id = getInt(res, "id");
            goodsId = getInt(res, "goodsid");
            time = getLong(res, "dealtime");
            price = getFloat(res, "dealprice");
            count = getInt(res, "dealcount");
        }
    }
}
