/*
 * Builds one EArticle from the whole reply, exposes it read-only, and passes this wrapper to
 * InformationData.UpdateArticle.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(10)]
    public class PK_SC_UpdateArticle : BaseHttpResponse
    {
        private EArticle _article;
        public PK_SC_UpdateArticle()
        {

        }

        public EArticle Article
        {
            get { return _article; }
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            _article = new EArticle();
            // The article reads from the root object itself, not from a nested key as
            // PK_SC_UpdateDavArticle does.
            _article.DecodeJson(res);
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.InformationData.UpdateArticle(this);
        }
    }
}
