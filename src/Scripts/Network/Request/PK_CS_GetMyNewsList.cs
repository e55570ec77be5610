/*
 * Builds the gi request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyNewsList:BaseHttpRequest
	{
		public PK_CS_GetMyNewsList ()
		{
			action = "gi";
		}
	}
}
