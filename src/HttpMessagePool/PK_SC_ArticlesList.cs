/*
 * Decodes a page of EArticleItem entries with paging and direction values, and forwards the
 * message to InformationData.UpdateArticleList.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(11)]
	public class PK_SC_ArticlesList : BaseHttpResponse
	{
		public bool hasMore;

		public EUpOrDown upOrDown;

		public List<EArticleItem> list = new List<EArticleItem>();

		public PK_SC_ArticlesList()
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
			// hasMore is true for any positive integer, so 0 or a negative value means no further
			// page; for example, 2 gives true.
			this.hasMore = (base.getInt(res, "hasMore") > 0);
			this.upOrDown = (EUpOrDown)base.getInt(res, "upOrDown");
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.InformationData.UpdateArticleList(this);
		}
	}
}
