/*
 * Decodes a page of EVItem entries plus paging data and passes the object to
 * VData.UpdateDongtaiList.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(22)]
    public class PK_SC_VList : BaseHttpResponse
    {
        public List<EVItem> list = new List<EVItem>();
        public bool hasMore;
        public EUpOrDown upOrDown;
        public PK_SC_VList()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {

                EVItem d = new EVItem();
                d.DecodeJson(list[i]);
                this.list.Add(d);
            }

            // The integer under "hasMore" only counts as true when it is positive. For example, 1
            // gives true, while 0 or -1 give false.
            hasMore = getInt(res, "hasMore") > 0;
            // The raw integer is cast to EUpOrDown without any check, so numbers outside the
            // enum's members pass through as they are.
            upOrDown = (EUpOrDown)getInt(res, "upOrDown");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.VData.UpdateDongtaiList(this);
        }
    }
}
