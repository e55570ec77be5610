/*
 * Decodes a list of DallanorActivity entries and a title, then passes the message to
 * MarketData.UpdateDallanorActivity.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(126)]
	public class PK_SC_GetDallanorActivity : BaseHttpResponse
	{
		public string title;

		public List<DallanorActivity> list = new List<DallanorActivity>();

		public PK_SC_GetDallanorActivity()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			// This line uses LitJson's indexer directly rather than getJson, so the response must
			// contain the list key.
			JsonData json = res["list"];
			for (int i = 0; i < json.Count; i++)
			{
				DallanorActivity dallanorActivity = new DallanorActivity();
				dallanorActivity.DecodeJson(json[i]);
				this.list.Add(dallanorActivity);
			}
			this.title = base.getStr(res, "title");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateDallanorActivity(this);
		}
	}
}
