/*
 * Decodes ranking entries found under "topdowns" into ThreeDayTopdown objects kept in list, and
 * also reads dzpid.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(15)]
    public class PK_SC_ThreeTopDownRanking : BaseHttpResponse
    {
        public List<ThreeDayTopdown> list = new List<ThreeDayTopdown>();
        public int dzpid;

        public PK_SC_ThreeTopDownRanking()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // This reply names its array "topdowns", not the "list" key that the other ranking
            // replies use.
            LitJson.JsonData list = getJson(res, "topdowns");
            for (int i = 0; i < list.Count; i++)
            {
                ThreeDayTopdown sri = new ThreeDayTopdown();
                sri.DecodeJson(list[i]);
                this.list.Add(sri);
            }
            this.dzpid = getInt(res, "dzpid");
        }

        public override void ProcessMsg()
        {
        }
    }
}
