/*
 * Builds the getDavArticalListUp request with the same id and size fields as the Down variant.
 */
using UnityEngine;
using E;
using LitJson;

namespace E
{
	public class PK_CS_GetDavArticalListUp:BaseHttpRequest
	{

		public int size;
		public int id;
		
		public PK_CS_GetDavArticalListUp ()
		{
			action = "getDavArticalListUp";
		}
		
		
		public override void Encode ()
		{   
			AddFormDic ("id",  id.ToString());
			AddFormDic ("size", size.ToString());

		}
		
	}
}
