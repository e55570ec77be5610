/*
 * Decodes price-point entries from the "list" array into pricePiontsList and hands them to
 * MarketData.UpdatePricePiontsInfo.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortal(83)]
    public class PK_SC_GetPricePiontsInfo : BaseHttpResponse {

        public List< EPricePionts > pricePiontsList = new List< EPricePionts  >();

        public PK_SC_GetPricePiontsInfo()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EPricePionts info = new EPricePionts();
                info.DecodeJson(data[i]);
                // Id is overwritten with the array position after DecodeJson, replacing any value
                // it set, so the first entry gets 0 and the third gets 2.
                info.Id = i;
                pricePiontsList.Add(info);
            }
        }
        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdatePricePiontsInfo(this);
        }
    }
}
