/*
 * Splits a warnings reply into two lists: entries under "warns" go to WarnOpen and entries under
 * "cancelwarns" go to WarnClose. The object is then passed to UserData.UpdatePrewarning.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(12)]
    public class PK_SC_UpdatePreWarning : BaseHttpResponse
    {
        public List<PreWarning> WarnOpen = new List<PreWarning>();
        public List<PreWarning> WarnClose = new List<PreWarning>();
        public PK_SC_UpdatePreWarning()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "warns");
            for (int i = 0; i < list.Count; i++)
            {

                PreWarning d = new PreWarning();
                d.DecodeJson(list[i]);
                WarnOpen.Add(d);
            }

            // The local variable is reused for the second array. The first loop has already
            // finished, so no entries from "warns" can end up in WarnClose.
            list = getJson(res, "cancelwarns");
            for (int i = 0; i < list.Count; i++)
            {

                PreWarning d = new PreWarning();
                d.DecodeJson(list[i]);
                WarnClose.Add(d);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdatePrewarning(this);
        }
    }
}
