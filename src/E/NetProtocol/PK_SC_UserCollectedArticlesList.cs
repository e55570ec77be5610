/*
 * Decodes the EArticleItem entries under "articles", in JSON order, and passes the list to
 * UserData.UpdateSelfArticles.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortalAttribute(17)]
    public class PK_SC_UserCollectedArticlesList : BaseHttpResponse
    {
        public List<EArticleItem> articles = new List<EArticleItem>();
        public PK_SC_UserCollectedArticlesList()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData list = getJson(res, "articles");
            // Each element becomes a new EArticleItem, so the resulting list has exactly as many
            // entries as the JSON array.
            for (int i = 0; i < list.Count; i++)
            {

                EArticleItem d = new EArticleItem();
                d.DecodeJson(list[i]);
                articles.Add(d);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateSelfArticles(this);
        }
    }
}
