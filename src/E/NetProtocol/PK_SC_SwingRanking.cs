/*
 * Decodes a ranking reply into SwingRateInfo entries and a dzpid number, then hands the object to
 * MarketData.UpdateSwingRanking. The entries keep their order from the JSON array.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(63)]
    public class PK_SC_SwingRanking : BaseHttpResponse
    {
        public List<SwingRateInfo> list = new List<SwingRateInfo>();
        public int dzpid;

        public PK_SC_SwingRanking()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {
                SwingRateInfo sri = new SwingRateInfo();
                sri.DecodeJson(list[i]);
                this.list.Add(sri);
            }
            // dzpid sits at the top level of the reply, beside "list", and is read after all the
            // entries.
            this.dzpid = getInt(res, "dzpid");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateSwingRanking(this);
        }
    }
}
