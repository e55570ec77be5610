/*
 * Builds the monp request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyCoinInfo:BaseHttpRequest
	{	
		public PK_CS_GetMyCoinInfo ()
		{
			action = "monp";
		}
	}
}
