/*
 * Builds the getversion request and sends versionCode as v. versionCode must be non-null because
 * ToString is called on it.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetUpdateApp : BaseHttpRequest
	{
		public string versionCode;
		
		public PK_CS_GetUpdateApp ()
		{
			action = "getversion";
		}
		
		public override void Encode ()
		{
			AddFormDic ("v", versionCode.ToString ());
		}
	}
}
