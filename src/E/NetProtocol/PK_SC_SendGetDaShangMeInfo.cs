/*
 * Turns a server reply into a list of ELikeInfo entries plus paging flags and a DashangType, then
 * passes this whole object to UserData.UpdateDashangList. ProcessMsg only forwards the fields that
 * DecodeJson has already filled, so it must run after DecodeJson.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(130)]
    public class PK_SC_SendGetDaShangMeInfo : BaseHttpResponse
    {
        public List<ELikeInfo> list = new List<ELikeInfo>();
        public bool hasMore;
        public int upOrDown;
        public DashangType type;
        public PK_SC_SendGetDaShangMeInfo()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {
                ELikeInfo info = new ELikeInfo();
                info.DecodeJson(list[i]);
                this.list.Add(info);
            }
            this.hasMore = getBool(res, "hasmore");
            this.upOrDown = getInt(res, "updown");
            // The raw integer under "type" is cast straight to DashangType, so a number that no
            // enum member has is kept as it is.
            this.type = (DashangType)getInt(res, "type");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateDashangList(this);
        }
    }
}
