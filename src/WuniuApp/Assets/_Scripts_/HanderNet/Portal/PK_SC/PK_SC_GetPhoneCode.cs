/*
 * Reads the single integer "time" from the phone-code reply and passes it to
 * UserData.UpdateSnsCode through ProcessMsg.
 */
namespace E
{
    [HttpMessagePortal(4)]
    public class PK_SC_GetPhoneCode : BaseHttpResponse
    {
        public int time;

        public PK_SC_GetPhoneCode()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            time = getInt(res, "time");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateSnsCode(this);
        }
    }
}
