/*
 * Reads the "num" count from the reply and passes it to InformationData.UpdateNewNum.
 */
namespace E
{
	[HttpMessagePortal(29)]
	public class PK_SC_IsHaveNewArticalMessage:BaseHttpResponse
    {
        public int num;
		public PK_SC_IsHaveNewArticalMessage()
		{
            
		}

        public override void DecodeJson(LitJson.JsonData res)
        {
            num = getInt(res, "num");

        }
        public override void ProcessMsg()
        {
            AppManager.Instance.InformationData.UpdateNewNum(this);
        }
    }
}
