/*
 * Reads the update text "uc" and the link "url" into private fields, which ProcessMsg passes to
 * UITipsManager.UpdateApp. No code outside this class can read those fields.
 */
namespace E
{
    [HttpMessagePortal(132)]
    public class PK_SC_GetUpdateApp : BaseHttpResponse
    {
        private string Content;
        private string UpdateUrl;

        public PK_SC_GetUpdateApp()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            Content = getStr(res, "uc");
            UpdateUrl = getStr(res, "url");
        }

        public override void ProcessMsg()
        {
            UITipsManager.Instance.UpdateApp(Content, UpdateUrl);
        }
    }
}
