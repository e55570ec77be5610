/*
 * Decodes one EDongtaiItem from "dt" and an optional list of EDashangInfo entries, then passes the
 * object to DongtaiData.UpdateOneDongtai.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(41)]
    public class PK_SC_UpdateOneDongtai : BaseHttpResponse
    {
        public EDongtaiItem Item;
        public List<EDashangInfo> HeadImageList = new List<EDashangInfo>();
        public PK_SC_UpdateOneDongtai()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            Item = new EDongtaiItem();
            Item.DecodeJson(this.getJson(res, "dt"));
            LitJson.JsonData list = getJson(res, "list");
			// The loop only runs when getJson returns something other than null. Otherwise
			// HeadImageList keeps its initial empty list and is never null.
			if(list!=null){
			    for (int i = 0; i < list.Count; i++)
			    {

			        EDashangInfo d = new EDashangInfo();
			        d.DecodeJson(list[i]);
			        HeadImageList.Add(d);
			    }
			}
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.DongtaiData.UpdateOneDongtai(this);
        }
    }
}
