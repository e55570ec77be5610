/*
 * Turns a reply into a list of EInterlocutionInfo entries plus two paging flags, and passes the
 * filled object to MarketData.UpdateHotQuestionList. The list is built in JSON order, one new
 * EInterlocutionInfo per element.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(91)]
    public class PK_SC_ShouyeHotAnswer : BaseHttpResponse
    {
        public List<EInterlocutionInfo> list = new List<EInterlocutionInfo>();
        public bool hasmore;
        public bool upOrDown;
        public PK_SC_ShouyeHotAnswer()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "list");
            for (int i = 0; i < list.Count; i++)
            {

                EInterlocutionInfo info = new EInterlocutionInfo();
                info.DecodeJson(list[i]);
                this.list.Add(info);
            }
            this.hasmore = getBool(res, "hasmore");
            // Unlike the other list replies, upOrDown here is a bool, and it is read from the
            // lowercase key "upordown".
            this.upOrDown = getBool(res, "upordown");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateHotQuestionList(this);
        }
    }
}
