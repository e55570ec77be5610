/*
 * Decodes an EDongtaiItem list from the cl array plus short-keyed paging, direction, type, user
 * and dzpid values. The message then goes to DongtaiData and, for User-type lists, also to
 * OtherUserData.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(40)]
	public class PK_SC_DongtaiList : BaseHttpResponse
	{
		public bool hasMore;

		public bool upOrDown;

		public EDongtaiType type;

		public int dzpid;

		public int userId;

		public string mainLinkName;

		public int mainLinkId;

		public EContentType mainLinkType;

		public int linkUserId;

		public string linkUserName;

		public List<EDongtaiItem> list = new List<EDongtaiItem>();

		public PK_SC_DongtaiList()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "cl");
			for (int i = 0; i < json.Count; i++)
			{
				EDongtaiItem eDongtaiItem = new EDongtaiItem();
				eDongtaiItem.DecodeJson(json[i]);
				this.list.Add(eDongtaiItem);
			}
			// The keys are short: m for hasMore, up for upOrDown, t for type and ui for userId.
			this.hasMore = base.getBool(res, "m");
			this.upOrDown = base.getBool(res, "up");
			this.type = (EDongtaiType)base.getInt(res, "t");
			this.userId = base.getInt(res, "ui");
			this.dzpid = base.getInt(res, "dzpid");
		}

		public override void ProcessMsg()
		{
			// User-type lists reach OtherUserData first; DongtaiData.UpdateDongtaiList runs for
			// every type, including User.
			if (this.type == EDongtaiType.User)
			{
				AppManager.Instance.OtherUserData.UpdateUserDongtaiList(this);
			}
			AppManager.Instance.DongtaiData.UpdateDongtaiList(this);
		}
	}
}
