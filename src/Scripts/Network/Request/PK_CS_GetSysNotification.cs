/*
 * Builds the getSystemNotice request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetSysNotification:BaseHttpRequest
	{
		public PK_CS_GetSysNotification ()
		{
			action = "getSystemNotice";
		}
	}
}
