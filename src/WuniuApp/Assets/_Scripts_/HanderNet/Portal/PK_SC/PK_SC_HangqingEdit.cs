/*
 * Decodes editable dzp entries: each "list" element is read through DzpEditInfo.Decode, not
 * DecodeJson. ProcessMsg pushes the resulting list into AppConfig rather than AppManager.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(57)]
    public class PK_SC_HangqingEdit : BaseHttpResponse
    {
        public  List< DzpEditInfo > dzpEditConfig = new List< DzpEditInfo >();

        public PK_SC_HangqingEdit()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                DzpEditInfo info = new DzpEditInfo();
                info.Decode(data[i]);
                dzpEditConfig.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppConfig.Instance.UpdateDzpEditConfig(this);
        }
    }
}
