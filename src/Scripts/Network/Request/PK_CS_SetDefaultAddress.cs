/*
 * Builds the setdefault request and sends id as its only form field.
 */
using UnityEngine;

namespace E
{
		public class PK_CS_SetDefaultAddress: BaseHttpRequest
	{
		public int id;
		public PK_CS_SetDefaultAddress ()
		{
			action = "setdefault";
		}
		
		public override void  Encode ()
		{
			AddFormDic ("id", id.ToString ( ));
		
		}
	}
}
