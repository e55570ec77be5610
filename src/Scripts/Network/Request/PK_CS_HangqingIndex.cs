/*
 * Builds the gld request; the constructor sets only the action.
 */
using UnityEngine;
using E;
using LitJson;


namespace E
{
	public class PK_CS_HangqingIndex:BaseHttpRequest
	{

		public PK_CS_HangqingIndex ()
		{
			action = "gld";
 
		}

	}
}
