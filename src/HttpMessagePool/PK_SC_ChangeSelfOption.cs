/*
 * Only logs the raw response string through Unity's Debug.Log; ProcessMsg does nothing.
 */
using UnityEngine;

namespace E
{
	public class PK_SC_ChangeSelfOption : BaseHttpResponse
	{
		public PK_SC_ChangeSelfOption()
		{
		}

		public override void Decode(string res)
		{
			Debug.Log(res);
		}

		public override void ProcessMsg()
		{
		}
	}
}
