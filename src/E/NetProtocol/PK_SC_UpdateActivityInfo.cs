/*
 * Decodes an activity reply into three groups: the main list from "list", an optional special list
 * from "newlist", and one single activity from "ra". It also reads a flag, then passes the object
 * to MarketData.UpdateActivityInfo.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(28)]
    public class PK_SC_UpdateActivityInfo : BaseHttpResponse
    {
        /// <summary>
        /// Starts as false and keeps that value until DecodeJson reads "resferce".
        /// </summary>
        public bool isResferce = false;
        public List<EActivity> list = new List<EActivity>();
        public List<EActivity> specialList = new List<EActivity>();
        /// <summary>
        /// Created when the object is made, so DecodeJson fills this same instance in place instead
        /// of replacing it.
        /// </summary>
        public EActivity activitysingle = new EActivity();
        public PK_SC_UpdateActivityInfo()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {
                EActivity article = new EActivity();
                article.DecodeJson(list[i]);
                this.list.Add(article);
            }

            // The loop only runs when getJson returns something other than null. Otherwise
            // specialList stays empty, which the receiver must handle.
            LitJson.JsonData demolist = getJson(res, "newlist");
            if (demolist != null)
            {
                for (int i = 0; i < demolist.Count; i++)
                {
                    EActivity article = new EActivity();
                    article.DecodeJson(demolist[i]);
                    this.specialList.Add(article);
                }
            }

            LitJson.JsonData textjson = getJson(res, "ra");
             activitysingle.DecodeJson(textjson);
 
            // The key really is spelled "resferce", and the field keeps that spelling.
            isResferce = getBool(res, "resferce");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateActivityInfo(this);
        }
    }
}
