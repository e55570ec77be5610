/*
 * Decodes a batch of unread counters plus a live flag and passes them to
 * UserData.UpdateNoticeMessage.
 */
using System;

namespace E
{
    [HttpMessagePortal(46)]
    public class PK_SC_NoticeMessage : BaseHttpResponse {

        public int pintnum;
        public int commentnum;
        public int attentionnum;
        public int aucnum;
        public int myaskTishi;
        public int myasnwerTishi;
        public int tome;
        public int mynewsNum;
        public int dashangMe;
        public bool liveing = true;
        public PK_SC_NoticeMessage()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            pintnum = getInt(res,"pintnum");
            commentnum = getInt(res,"commentnum");
            attentionnum = getInt(res,"attentionnum");
            aucnum = getInt(res,"aucnum");
            // Several fields do not share their key's name: mynewsNum reads "informNum",
            // myaskTishi reads "answernum", myasnwerTishi reads "replynum" and tome reads
            // "newpointnum".
            mynewsNum = getInt(res,"informNum");
            myaskTishi = getInt(res,"answernum");
            myasnwerTishi = getInt(res,"replynum");
            tome = getInt(res,"newpointnum");
            dashangMe = getInt(res,"dashangme");
            // A missing "live" key counts as true, matching the field's initial value. The value
            // is read with getBool only when the key is present.
            if(res.Keys.Contains("live"))
            {
                liveing = getBool(res,"live");
            }
            else
            {
                liveing = true;
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateNoticeMessage(this);
        }
    }
}
