/*
 * Decodes a page of popular topics into infoList, one PopularTopicInfo per "list" element, and
 * records in hasMore whether the server reports more pages. ProcessMsg forwards the object to
 * TopicData.UpdatePopularTopicList.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(56)]
    public class PK_SC_GetPopularTopicList : BaseHttpResponse
    {
        public List< PopularTopicInfo > infoList = new List< PopularTopicInfo >();
        public bool hasMore;

        public PK_SC_GetPopularTopicList() {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData infoData = getJson(res, "list");
            for(int i = 0;i<infoData.Count;i++)
            {
                PopularTopicInfo info = new PopularTopicInfo();
                info.DecodeJson(infoData[i]);
                infoList.Add(info);
            }
            // hasMore is read after the loop, so it is set even when the list array is empty.
            hasMore = getBool(res,"hasmore");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.TopicData.UpdatePopularTopicList(this);
        }
    }
}
