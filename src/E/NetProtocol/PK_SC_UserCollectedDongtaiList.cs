/*
 * Decodes the EVItem entries under "list" into a field called articles, in JSON order, and passes
 * them to UserData.UpdateSelfDongtais.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(34)]
    public class PK_SC_UserCollectedDongtaiList : BaseHttpResponse
    {
        /// <summary>
        /// This list holds EVItem entries even though it is named articles, and it is filled from
        /// the "list" key.
        /// </summary>
        public List<EVItem> articles = new List<EVItem>();
        public PK_SC_UserCollectedDongtaiList()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {

                EVItem d = new EVItem();
                d.DecodeJson(list[i]);
                articles.Add(d);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateSelfDongtais(this);
        }
    }
}
