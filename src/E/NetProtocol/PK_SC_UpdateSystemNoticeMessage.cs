/*
 * Reads a notice made of an id, a title and a content string. The object is given to
 * UITipsManager.AddOneButtonMsg rather than to a data store.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(32)]
    public class PK_SC_UpdateSystemNoticeMessage : BaseHttpResponse
    {
        public int id;
        public string title;
        public string content;
        public PK_SC_UpdateSystemNoticeMessage()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            id = getInt(res, "id");
            title = getStr(res, "title");
            content = getStr(res, "content");
        }

        public override void ProcessMsg()
        {
            // This is the only reply in this group whose ProcessMsg goes to UITipsManager and not
            // to an AppManager data holder.
            UITipsManager.Instance.AddOneButtonMsg(this);
        }
    }
}
