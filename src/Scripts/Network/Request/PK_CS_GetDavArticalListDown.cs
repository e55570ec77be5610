/*
 * Builds the getDavArticalListDown request and sends id and size. The Up variant sends the same
 * two fields under another action.
 */
using UnityEngine;
using E;
using LitJson;

namespace E
{
	public class PK_CS_GetDavArticalListDown:BaseHttpRequest
	{

		public int size;
		public int id;
		
		public PK_CS_GetDavArticalListDown ()
		{
			action = "getDavArticalListDown";
		}
		
		
		public override void Encode ()
		{   
			AddFormDic ("id", id.ToString ( ));
			AddFormDic ("size", size.ToString ( ));
			
		}
		
	}
}
