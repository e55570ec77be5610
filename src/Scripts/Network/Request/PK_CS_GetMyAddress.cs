/*
 * Builds the getadresslist request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyAddress:BaseHttpRequest
	{
		public PK_CS_GetMyAddress ()
		{ 
			action = "getadresslist";
			
		}
	}
}
