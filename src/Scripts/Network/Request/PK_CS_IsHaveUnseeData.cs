/*
 * Builds the iushd request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_IsHaveUnseeData:BaseHttpRequest
	{
		public PK_CS_IsHaveUnseeData ()
		{
			action = "iushd";
		}
	}
}
