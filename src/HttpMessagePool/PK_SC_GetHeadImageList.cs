/*
 * Decodes an id and an EContentType for the order, a list of EDashangInfo entries and a hasmore
 * flag, then passes the message to DongtaiData.UpdateHeadImage.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(125)]
	public class PK_SC_GetHeadImageList : BaseHttpResponse
	{
		public int orderid;

		public EContentType orderType;

		public bool hasmore;

		public List<EDashangInfo> HeadImageList = new List<EDashangInfo>();

		public PK_SC_GetHeadImageList()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			// orderid and orderType are read from the id and type keys.
			this.orderid = base.getInt(res, "id");
			this.orderType = (EContentType)base.getInt(res, "type");
			JsonData json = base.getJson(res, "list");
			// Entries keep the order of the response array.
			for (int i = 0; i < json.Count; i++)
			{
				EDashangInfo eDashangInfo = new EDashangInfo();
				eDashangInfo.DecodeJson(json[i]);
				this.HeadImageList.Add(eDashangInfo);
			}
			this.hasmore = base.getBool(res, "hasmore");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.DongtaiData.UpdateHeadImage(this);
		}
	}
}
