/*
 * Decodes an EInterlocutionInfo list plus the hasmore and upordown flags, then passes the message
 * to UserData.UpdateMyAnswerList.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(80)]
	public class PK_SC_GetMyAnswerList : BaseHttpResponse
	{
		public bool hasmore;

		public bool upOrDown;

		public List<EInterlocutionInfo> list = new List<EInterlocutionInfo>();

		public PK_SC_GetMyAnswerList()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			// Each element becomes one EInterlocutionInfo in list, in response order.
			for (int i = 0; i < json.Count; i++)
			{
				EInterlocutionInfo eInterlocutionInfo = new EInterlocutionInfo();
				eInterlocutionInfo.DecodeJson(json[i]);
				this.list.Add(eInterlocutionInfo);
			}
			// Both flags use lowercase keys: hasmore and upordown.
			this.hasmore = base.getBool(res, "hasmore");
			this.upOrDown = base.getBool(res, "upordown");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.UserData.UpdateMyAnswerList(this);
		}
	}
}
