/*
 * Decodes an EArticleItem list and a goodsid, then passes the message to
 * InformationData.UpdateGoodsInformation.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(35)]
	public class PK_SC_GetGoodsInformation : BaseHttpResponse
	{
		public int goodsid;

		public List<EArticleItem> list = new List<EArticleItem>();

		public PK_SC_GetGoodsInformation()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			for (int i = 0; i < json.Count; i++)
			{
				EArticleItem eArticleItem = new EArticleItem();
				eArticleItem.DecodeJson(json[i]);
				this.list.Add(eArticleItem);
			}
			// goodsid is read after the list, and the list keeps the order of the response array.
			this.goodsid = base.getInt(res, "goodsid");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.InformationData.UpdateGoodsInformation(this);
		}
	}
}
