/*
 * Has the same shape as the article new-count reply, but the "num" count goes to
 * VData.UpdateNewNum instead.
 */
namespace E
{
	[HttpMessagePortal(30)]
	public class PK_SC_IsHaveNewDavArticalMessage:BaseHttpResponse
    {
        public int num;
		public PK_SC_IsHaveNewDavArticalMessage()
		{
            
		}

        public override void DecodeJson(LitJson.JsonData res)
        {
            num = getInt(res, "num");

        }
        public override void ProcessMsg()
        {
            AppManager.Instance.VData.UpdateNewNum(this);
        }
    }
}
