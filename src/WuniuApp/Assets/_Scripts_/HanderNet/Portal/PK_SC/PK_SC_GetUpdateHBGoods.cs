/*
 * Decodes one page of EHBGoodsInfo items from the short key "l", plus the "hasmore" flag and the
 * "page" number. ProcessMsg forwards the object to UserData.UpdateHBGoods.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(100)]
    public class PK_SC_GetUpdateHBGoods : BaseHttpResponse {

        public List< EHBGoodsInfo > list = new List< EHBGoodsInfo  >();
        public bool hasmore;
        public int page;

        public PK_SC_GetUpdateHBGoods()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"l");
            for(int i = 0;i<data.Count;i++)
            {
                EHBGoodsInfo info = new EHBGoodsInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            hasmore = getBool(res,"hasmore");
            // page is stored as sent; this class does not check it against hasmore or against the
            // list size.
            page = getInt(res,"page");
        }
        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateHBGoods(this);
        }
    }
}
