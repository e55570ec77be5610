/*
 * Builds the initlogin request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_InitLogin:BaseHttpRequest
	{
		public PK_CS_InitLogin ()
		{
			action = "initlogin";
		}
	}
}
