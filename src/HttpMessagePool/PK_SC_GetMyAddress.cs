/*
 * Reads a type, a list of EHBGoodsInfo addresses from adrs and one EHBGoodsInfo from adress, then
 * passes the message to UserData.UpdateMyAddress.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(131)]
	public class PK_SC_GetMyAddress : BaseHttpResponse
	{
		public EHBGoodsInfo addressInfo;

		public int type;

		public List<EHBGoodsInfo> list = new List<EHBGoodsInfo>();

		public PK_SC_GetMyAddress()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.type = base.getInt(res, "type");
			JsonData json = base.getJson(res, "adrs");
			if (json != null)
			{
				for (int i = 0; i < json.Count; i++)
				{
					EHBGoodsInfo eHBGoodsInfo = new EHBGoodsInfo();
					eHBGoodsInfo.DecodeJson(json[i]);
					this.list.Add(eHBGoodsInfo);
				}
			}
			// addressInfo is created on every decode, so it is not null afterwards even when
			// adress is missing. A missing adrs leaves list empty.
			this.addressInfo = new EHBGoodsInfo();
			JsonData json2 = base.getJson(res, "adress");
			if (json2 != null)
			{
				this.addressInfo.DecodeJson(json2);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.UserData.UpdateMyAddress(this);
		}
	}
}
