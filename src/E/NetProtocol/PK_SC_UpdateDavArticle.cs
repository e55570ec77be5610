/*
 * Builds one EVItem from the reply's "rep" object, exposes it read-only, and passes this wrapper
 * to VData.UpdateArticle.
 */
namespace E
{
    [HttpMessagePortalAttribute(23)]
    public class PK_SC_UpdateDavArticle : BaseHttpResponse
    {
        private EVItem _article;
        public PK_SC_UpdateDavArticle()
        {

        }

        public EVItem Article
        {
            get { return _article; }
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            _article = new EVItem();
            // The item's fields sit one level down, under "rep", not at the root of the reply.
            _article.DecodeJson(getJson(res,"rep"));
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.VData.UpdateArticle(this);
        }
    }
}
