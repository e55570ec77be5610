/*
 * Decodes a list of PopularTopicInfo entries and a title string, then passes the message to
 * TopicData.UpdateCustomTopicList.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(133)]
	public class PK_SC_CustomTopic : BaseHttpResponse
	{
		public string title;

		public List<PopularTopicInfo> list = new List<PopularTopicInfo>();

		public PK_SC_CustomTopic()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			// Each array element becomes one entry in list, in the same order as the response
			// array.
			for (int i = 0; i < json.Count; i++)
			{
				PopularTopicInfo popularTopicInfo = new PopularTopicInfo();
				popularTopicInfo.DecodeJson(json[i]);
				this.list.Add(popularTopicInfo);
			}
			this.title = base.getStr(res, "title");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.TopicData.UpdateCustomTopicList(this);
		}
	}
}
