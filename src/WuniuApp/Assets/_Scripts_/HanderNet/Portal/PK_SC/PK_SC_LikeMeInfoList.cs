/*
 * Decodes a page of likes from the "points" array into ELikeInfo items and forwards them to
 * UserData.UpdateLikeMeList.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(42)]
    public class PK_SC_LikeMeInfoList : BaseHttpResponse
    {
        public List<ELikeInfo> list = new List< ELikeInfo > ();
        public bool hasMore;

        public PK_SC_LikeMeInfoList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"points");
            for(int i = 0;i<data.Count;i++)
            {
                ELikeInfo info = new ELikeInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            // hasmore is read as an integer here, not with getBool: a value of 1 or 2 gives true,
            // and 0 or a negative value gives false.
            hasMore = getInt(res,"hasmore") > 0;
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateLikeMeList(this);
        }
    }
}
