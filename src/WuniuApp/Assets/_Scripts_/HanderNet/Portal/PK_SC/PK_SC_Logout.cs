/*
 * Ignores the reply body through an empty Decode override, then calls UserData.OnUserLogout.
 */
namespace E
{
	[HttpMessagePortal(6)]
	public class PK_SC_Logout:BaseHttpResponse
	{
		public PK_SC_Logout()
		{
			
		}

		public override void Decode(string res)
		{
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.UserData.OnUserLogout();
		}
	}
}
