/*
 * Builds the newgfa request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetFullGuanggaoImage : BaseHttpRequest
	{
		public PK_CS_GetFullGuanggaoImage ()
		{
			action = "newgfa";
		}
	}
}
