/*
 * Decodes a list of UserInfo entries together with a user id and a hasmore flag, then forwards the
 * message to OtherUserData.UpdateAttentionList.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(51)]
	public class PK_SC_AttentionList : BaseHttpResponse
	{
		public int userid;

		public bool hasmore;

		public List<UserInfo> uiList = new List<UserInfo>();

		public PK_SC_AttentionList()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			for (int i = 0; i < json.Count; i++)
			{
				UserInfo userInfo = new UserInfo();
				userInfo.DecodeJson(json[i]);
				this.uiList.Add(userInfo);
			}
			// userid is read from the ui key, not from a key named userid.
			this.userid = base.getInt(res, "ui");
			this.hasmore = base.getBool(res, "hasmore");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.OtherUserData.UpdateAttentionList(this);
		}
	}
}
