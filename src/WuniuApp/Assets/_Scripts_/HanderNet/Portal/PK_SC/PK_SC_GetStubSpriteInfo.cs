/*
 * Decodes sprite entries from "list" into stubSpriteList and forwards them to
 * MarketData.UpdateStubSpriteInfo.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortal(99)]
    public class PK_SC_GetStubSpriteInfo : BaseHttpResponse {

        public List< StubSprite > stubSpriteList = new List< StubSprite  >();

        public PK_SC_GetStubSpriteInfo()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                StubSprite info = new StubSprite();
                info.DecodeJson(data[i]);
                // id is replaced with the array position after decoding, so entries are numbered
                // 0, 1, 2 in the order the server sent them.
                info.id = i;
                stubSpriteList.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateStubSpriteInfo(this);
        }
    }
}
