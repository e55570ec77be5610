/*
 * Decodes new-goods entries from the "goods" array into NewGoodsInfo items and hands them to
 * MarketData.UpdateNewGoodsInfo; no paging flag is read.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(13)]
    public class PK_SC_NewGoodsInfoMessage : BaseHttpResponse
    {
        public List< NewGoodsInfo > goods = new List< NewGoodsInfo >();

        public PK_SC_NewGoodsInfoMessage()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // Each element is decoded in turn, so goods keeps the array's order.
            LitJson.JsonData data = getJson(res,"goods");
            for(int i = 0;i<data.Count;i++)
            {
                NewGoodsInfo info = new NewGoodsInfo();
                info.DecodeJson(data[i]);
                goods.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateNewGoodsInfo(this);
        }
    }
}
