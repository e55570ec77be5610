/*
 * Decodes a page of points history: each "list" element becomes an EMyCoinDetailInfo, and
 * "hasmore" marks further pages. ProcessMsg forwards the object to
 * UserData.UpdateMyCoinDetailList.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(90)]
    public class PK_SC_MyCoinDetail : BaseHttpResponse {
        public List<EMyCoinDetailInfo> list = new List< EMyCoinDetailInfo > ();
        public bool hasmore;

        public PK_SC_MyCoinDetail()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EMyCoinDetailInfo info = new EMyCoinDetailInfo();
                info.DecodeJson(data[i]);
                // Items are appended in server order. The list is never cleared, so it holds only
                // what decodes on this instance have added.
                list.Add(info);
            }
            hasmore = getBool(res,"hasmore");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateMyCoinDetailList(this);
        }
    }
}
