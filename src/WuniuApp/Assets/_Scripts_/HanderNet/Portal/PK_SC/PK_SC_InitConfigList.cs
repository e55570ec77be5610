/*
 * Decodes the startup configuration: DzpConfig entries from "dzps" and NoticeConfig entries from
 * "notices", each read through its own Decode method. ProcessMsg then passes the object to
 * AppConfig.OnUpdateConfig.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(47)]
    public class PK_SC_InitConfigList : BaseHttpResponse
    {
        public List< DzpConfig > dzpConfig = new List< DzpConfig >();
        public List< NoticeConfig > noticeConfig = new List< NoticeConfig >();
        public string atlasPath = string.Empty;

        public PK_SC_InitConfigList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"dzps");
            for(int i = 0;i<data.Count;i++)
            {
                DzpConfig info = new DzpConfig();
                info.Decode(data[i]);
                dzpConfig.Add(info);
            }
            // The two arrays are read independently, so an empty "dzps" array still lets "notices"
            // be read.
            LitJson.JsonData data1 = getJson(res,"notices");
            for(int i = 0;i<data1.Count;i++)
            {
                NoticeConfig info = new NoticeConfig();
                info.Decode(data1[i]);
                noticeConfig.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppConfig.Instance.OnUpdateConfig(this);
        }
    }
}
