/*
 * Decodes a paged reply listing the user's exchange history. DecodeJson turns each "list" element
 * into an EHBGoodsInfo and reads the "hasmore" flag. ProcessMsg then hands the whole object to
 * UserData.UpdateExchangHistory, so decoding has to run before it.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(102)]
    public class PK_SC_GetMyExchangHistory : BaseHttpResponse {

        public List< EHBGoodsInfo > list = new List< EHBGoodsInfo  >();
        public bool hasmore;

        public PK_SC_GetMyExchangHistory()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EHBGoodsInfo info = new EHBGoodsInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            hasmore = getBool(res,"hasmore");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateExchangHistory(this);
        }
    }
}
