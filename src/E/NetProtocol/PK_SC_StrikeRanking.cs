/*
 * Decodes a ranking reply into StrikeRateInfo entries and a dzpid number, then hands the object to
 * MarketData.UpdateStrikeRanking. The entries keep their order from the JSON array.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(64)]
    public class PK_SC_StrikeRanking : BaseHttpResponse
    {
        public List<StrikeRateInfo> list = new List<StrikeRateInfo>();
        public int dzpid;

        public PK_SC_StrikeRanking()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {
                StrikeRateInfo sri = new StrikeRateInfo();
                sri.DecodeJson(list[i]);
                this.list.Add(sri);
            }
            // dzpid is read from the top level of the reply, next to "list", not from inside any
            // entry.
            this.dzpid = getInt(res, "dzpid");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateStrikeRanking(this);
        }
    }
}
