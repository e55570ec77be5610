/*
 * Decodes a page of memos using short keys: "l" for the items, "t" for the request type and "m"
 * for the more-pages flag. ProcessMsg hands the object to UserData.UpdateMyMemolist.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(59)]
    public class PK_SC_MyMemoInfoList : BaseHttpResponse {
        public List<EMyMemoInfo> list = new List< EMyMemoInfo > ();
        public EMemoRequestType type;
        public bool hasMore;

        public PK_SC_MyMemoInfoList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"l");
            for(int i = 0;i<data.Count;i++)
            {
                EMyMemoInfo info = new EMyMemoInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            // Any integer casts to EMemoRequestType, including numbers the enum does not name.
            type = (EMemoRequestType)getInt(res,"t");
            hasMore = getBool(res,"m");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateMyMemolist(this);
        }
    }
}
