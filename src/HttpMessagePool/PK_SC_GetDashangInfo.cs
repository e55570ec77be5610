/*
 * Decodes the info object into a fresh EorderDaShangInfo and passes the message to
 * CommentManager.UpdateDashangInfo rather than to an AppManager store.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(129)]
	public class PK_SC_GetDashangInfo : BaseHttpResponse
	{
		public EorderDaShangInfo info = new EorderDaShangInfo();

		public PK_SC_GetDashangInfo()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.info = new EorderDaShangInfo();
			JsonData json = base.getJson(res, "info");
			this.info.DecodeJson(json);
		}

		public override void ProcessMsg()
		{
			CommentManager.Instance.UpdateDashangInfo(this);
		}
	}
}
