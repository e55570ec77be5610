/*
 * Reads a result code r and, only when it is 1, the content, url and title strings; the message
 * then goes to InformationData.UpdateArticleContent.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(95)]
	public class PK_SC_GetArticleContent : BaseHttpResponse
	{
		public string content;

		public string url;

		public string title;

		private int result;

		public PK_SC_GetArticleContent()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.result = base.getInt(res, "r");
			// For any r other than 1, the three strings stay null.
			if (this.result == 1)
			{
				this.content = base.getStr(res, "content");
				this.url = base.getStr(res, "url");
				this.title = base.getStr(res, "title");
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.InformationData.UpdateArticleContent(this);
		}
	}
}
