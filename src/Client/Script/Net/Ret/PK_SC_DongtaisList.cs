/*
 * HTTP response for portal 22 that parses a page of dongtai items plus paging flags, then passes
 * itself to AppManager's DongtaiData.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace E
{
    [HttpMessagePortal(22)]
    public class PK_SC_DongtaisList : BaseHttpResponse
    {
        /// <summary>
        /// Initialized at construction, so DecodeJson appends to it.
        /// </summary>
        public List<EDongtaiItem> list = new List<EDongtaiItem>();
        public bool hasMore;
        public EUpOrDown upOrDown;

        public override void DecodeJson(JsonData res)
        {
            // Each element of the list array becomes its own EDongtaiItem.
            JsonData data = res["list"];
            for (int i = 0; i < data.Count; i++)
            {
                EDongtaiItem item = new EDongtaiItem();
                item.DecodeJson(data[i]);
                list.Add(item);
            }

            // Any positive integer counts as true; for example 1 gives true and 0 gives false.
            hasMore = getInt(res, "hasMore") > 0;
            upOrDown = (EUpOrDown)getInt(res, "upOrDown");
        }

        public override void ProcessMsg()
        {
            // Hands over the whole decoded response, so DecodeJson must have filled it first.
            AppManager.Instance.DongtaiData.UpdateDongtaiList(this);
        }
    }
}
