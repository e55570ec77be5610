/*
 * Builds the usersi request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_RegisterInfo : BaseHttpRequest
	{
		public PK_CS_RegisterInfo ()
		{
			action = "usersi";
		}
	}
}
