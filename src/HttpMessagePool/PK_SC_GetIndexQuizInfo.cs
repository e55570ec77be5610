/*
 * Decodes the list array into IndexQuizInfo entries and passes the message to
 * MarketData.UpdateIndexQuiz; it reads no other fields.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(113)]
	public class PK_SC_GetIndexQuizInfo : BaseHttpResponse
	{
		public List<IndexQuizInfo> list = new List<IndexQuizInfo>();

		public PK_SC_GetIndexQuizInfo()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			// Each array element becomes one entry, in response order.
			for (int i = 0; i < json.Count; i++)
			{
				IndexQuizInfo indexQuizInfo = new IndexQuizInfo();
				indexQuizInfo.DecodeJson(json[i]);
				this.list.Add(indexQuizInfo);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateIndexQuiz(this);
		}
	}
}
