/*
 * Decodes a list of EArticleItem entries and a hasMore flag, then forwards the message to
 * InformationData.UpdateDataCollection.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(124)]
	public class PK_SC_DataCollection : BaseHttpResponse
	{
		public bool hasMore;

		public List<EArticleItem> list = new List<EArticleItem>();

		public PK_SC_DataCollection()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			for (int i = 0; i < json.Count; i++)
			{
				EArticleItem eArticleItem = new EArticleItem();
				eArticleItem.DecodeJson(json[i]);
				// InvesId is set after DecodeJson, so the item's position in this response
				// replaces whatever DecodeJson left there; the first item gets 0.
				eArticleItem.InvesId = i;
				this.list.Add(eArticleItem);
			}
			this.hasMore = base.getBool(res, "hasMore");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.InformationData.UpdateDataCollection(this);
		}
	}
}
