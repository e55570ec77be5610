/*
 * Decodes another user's profile from the "userinfo" object into a new UserInfo. ProcessMsg sends
 * it to OtherUserData rather than UserData.
 */
namespace E
{
    [HttpMessagePortal(49)]
    public class PK_SC_GetUserInfo : BaseHttpResponse
    {
        public UserInfo userinfo;

        public PK_SC_GetUserInfo()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            userinfo = new UserInfo();
            LitJson.JsonData data = getJson(res,"userinfo");
            userinfo.DecodeJson(data);
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.OtherUserData.UpdateUserInfo(this);
        }
    }
}
