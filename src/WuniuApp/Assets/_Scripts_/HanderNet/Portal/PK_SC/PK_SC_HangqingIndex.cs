/*
 * Decodes the home-page market list: each "goods" element becomes a GoodsMarketInfo in infoList.
 * ProcessMsg hands the object to MarketData.UpdateShouyeHangqing.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(50)]
    public class PK_SC_HangqingIndex : BaseHttpResponse
    {
        public List< GoodsMarketInfo > infoList = new List< GoodsMarketInfo >();

        public PK_SC_HangqingIndex()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // This uses the same "goods" key and item type as the optional-goods reply, but the
            // result goes to a different MarketData handler.
            LitJson.JsonData data = getJson(res,"goods");
            for(int i = 0;i<data.Count;i++)
            {
                GoodsMarketInfo info = new GoodsMarketInfo();
                info.DecodeJson(data[i]);
                infoList.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateShouyeHangqing(this);
        }
    }
}
