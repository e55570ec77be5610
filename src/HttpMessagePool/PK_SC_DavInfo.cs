/*
 * Decodes the info object into a DavInfo and hands the message to UserData.OnDavInfoChanged. Each
 * decode replaces DavInfo with a fresh object.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(27)]
	public class PK_SC_DavInfo : BaseHttpResponse
	{
		public DavInfo DavInfo;

		public PK_SC_DavInfo()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.DavInfo = new DavInfo();
			JsonData json = base.getJson(res, "info");
			this.DavInfo.DecodeJson(json);
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.UserData.OnDavInfoChanged(this);
		}
	}
}
