/*
 * Decodes the list array into FiveMinTopDown entries and reads dzpid, then passes the message to
 * MarketData.UpdateFiveMinTopDown.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(16)]
	public class PK_SC_FiveMinTopDown : BaseHttpResponse
	{
		public int dzpid;

		public List<FiveMinTopDown> list = new List<FiveMinTopDown>();

		public PK_SC_FiveMinTopDown()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			// Entries keep response order; an empty array leaves list empty, and dzpid is still
			// read.
			for (int i = 0; i < json.Count; i++)
			{
				FiveMinTopDown fiveMinTopDown = new FiveMinTopDown();
				fiveMinTopDown.DecodeJson(json[i]);
				this.list.Add(fiveMinTopDown);
			}
			this.dzpid = base.getInt(res, "dzpid");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateFiveMinTopDown(this);
		}
	}
}
