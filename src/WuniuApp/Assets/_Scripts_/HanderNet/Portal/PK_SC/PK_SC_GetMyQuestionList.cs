/*
 * Decodes a page of the user's questions: each "list" element becomes an EInterlocutionInfo, then
 * the "hasmore" and "upordown" flags are read. ProcessMsg hands the object to
 * UserData.UpdateMyQuestionList.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortal(79)]
    public class PK_SC_GetMyQuestionList : BaseHttpResponse {

        public bool hasmore;
        public bool upOrDown;
        public List< EInterlocutionInfo > list = new List< EInterlocutionInfo  > ();

        public PK_SC_GetMyQuestionList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EInterlocutionInfo info = new EInterlocutionInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            hasmore = getBool(res,"hasmore");
            // upOrDown comes from the "upordown" key; this class only stores it and leaves its
            // meaning to the UserData handler.
            upOrDown = getBool(res, "upordown");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateMyQuestionList(this);
        }
    }
}
