/*
 * Decodes popular topics: every "list" element becomes a PopularTopicInfo appended to infoList,
 * and ProcessMsg forwards the object to TopicData.GetPopularTopic. Unlike the paged topic-list
 * reply, no hasmore flag is read here.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(55)]
    public class PK_SC_GetPopularTopic : BaseHttpResponse
    {
        public List< PopularTopicInfo > infoList = new List< PopularTopicInfo >();

        public PK_SC_GetPopularTopic()
        {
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
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.TopicData.GetPopularTopic(this);
        }
    }
}
