/*
 * Decodes the user's optional-goods list from "goods" into GoodsMarketInfo items.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortal(5)]
    public class PK_SC_OptionalGoodsListMessage : BaseHttpResponse
    {
        public List< GoodsMarketInfo > goods = new List< GoodsMarketInfo >();

        public PK_SC_OptionalGoodsListMessage()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"goods");
            for(int i = 0;i<data.Count;i++)
            {
                GoodsMarketInfo info = new GoodsMarketInfo();
                info.DecodeJson(data[i]);
                goods.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            // The same object goes to two handlers in turn, MarketData first and then UserData, so
            // both see the same goods list instance.
            AppManager.Instance.MarketData.UpdateSelfOptionData(this);
            AppManager.Instance.UserData.OnUserOptionGoodsUpdate(this);
        }
    }
}
