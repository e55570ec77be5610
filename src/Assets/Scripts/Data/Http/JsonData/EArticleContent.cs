/*
 * Wraps a single article body string read from the content key of a response.
 */
namespace E {
    public class EArticleContent : BaseHttpResponse
	{
		public string content;

        public EArticleContent()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.content  = this.getStr(res, "content");
		}
		
		public void Copy(EArticleItem item)
		{
		}
	}
}
