/*
 * Decodes a popularity listing of users: the "index" value is stored alongside one UserInfo per
 * "list" element. ProcessMsg hands both to UserData.UpdateStampsPopularInfo.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(54)]
    public class PK_SC_GetStampsPopular : BaseHttpResponse
    {
        public List< UserInfo > infoList = new List< UserInfo >();
        public int index;

        public PK_SC_GetStampsPopular()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData infoData = getJson(res, "list");
            // index is read before the loop and independently of it, so it is set even when the
            // list array is empty.
            index = getInt(res, "index");
            for(int i = 0;i<infoData.Count;i++)
            {
                UserInfo info = new UserInfo();
                info.DecodeJson(infoData[i]);
                infoList.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateStampsPopularInfo(this);
        }
    }
}
