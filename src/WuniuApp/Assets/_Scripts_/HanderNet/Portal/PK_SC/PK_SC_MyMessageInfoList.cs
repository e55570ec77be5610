/*
 * Decodes a page of the user's messages: each "list" element becomes an EMyMessageInfo, and
 * "hasmore" is read as a bool. ProcessMsg hands the object to UserData.UpdateMyMessagelist.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(58)]
    public class PK_SC_MyMessageInfoList : BaseHttpResponse {
        public List<EMyMessageInfo> list = new List< EMyMessageInfo > ();
        public bool hasMore;

        public PK_SC_MyMessageInfoList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EMyMessageInfo info = new EMyMessageInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            // Compare the likes reply, which reads its hasmore flag as an integer instead.
            hasMore = getBool(res,"hasmore");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateMyMessagelist(this);
        }
    }
}
