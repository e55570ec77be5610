/*
 * Decode and ProcessMsg are both empty, so this response stores nothing and does nothing.
 */
namespace E
{
	public class PK_SC_GetAllPlatformData : BaseHttpResponse
	{
		public PK_SC_GetAllPlatformData()
		{
		}

		public override void Decode(string res)
		{
		}

		public override void ProcessMsg()
		{
		}
	}
}
