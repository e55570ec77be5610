/*
 * Decodes a BarDongtaiItem list, paging and direction flags and a BarPosts type, plus a bar list
 * for some types and one BarPostsInfo, then forwards everything to
 * BarPosysData.UpdateBarDongtaiList.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(135)]
	public class PK_SC_BarDongtaiList : BaseHttpResponse
	{
		public bool hasmore;

		public BarPosts type;

		public bool upOrDown;

		public List<BarDongtaiItem> list = new List<BarDongtaiItem>();

		public List<BarPostsInfo> barList = new List<BarPostsInfo>();

		public BarPostsInfo barInfo;

		public PK_SC_BarDongtaiList()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			for (int i = 0; i < json.Count; i++)
			{
				BarDongtaiItem barDongtaiItem = new BarDongtaiItem();
				barDongtaiItem.DecodeJson(json[i]);
				this.list.Add(barDongtaiItem);
			}
			this.hasmore = base.getBool(res, "hasmore");
			// type has to be decoded before the barlist check below, because that check depends on
			// it.
			this.type = (BarPosts)base.getInt(res, "type");
			this.upOrDown = base.getBool(res, "upordown");
			// barlist is read only for FollowBar and RecomHotBar; for any other type, barList
			// stays empty.
			if (this.type == BarPosts.FollowBar || this.type == BarPosts.RecomHotBar)
			{
				JsonData json2 = base.getJson(res, "barlist");
				for (int j = 0; j < json2.Count; j++)
				{
					BarPostsInfo barPostsInfo = new BarPostsInfo();
					barPostsInfo.DecodeJson(json2[j]);
					this.barList.Add(barPostsInfo);
				}
			}
			// barInfo is created and decoded for every type, whether or not the branch above ran.
			this.barInfo = new BarPostsInfo();
			JsonData json3 = base.getJson(res, "barPostsInfo");
			this.barInfo.DecodeJson(json3);
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.BarPosysData.UpdateBarDongtaiList(this);
		}
	}
}
