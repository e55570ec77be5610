/*
 * Decodes the user's own news list: each element of the "lri" array becomes an EArticleItem in
 * infoList, kept in the order the server sent them. ProcessMsg passes the filled object to
 * MarketData.UpdateMyNewsListInfo.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(127)]
    public class PK_SC_GetMyNewsList : BaseHttpResponse
    {
        public List<EArticleItem> infoList = new List<EArticleItem>();

        public PK_SC_GetMyNewsList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData infoData = getJson(res, "lri");
            for (int i = 0; i < infoData.Count; i++)
            {
                EArticleItem info = new EArticleItem();
                info.DecodeJson(infoData[i]);
                infoList.Add(info);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateMyNewsListInfo(this);
        }
    }
}
