/*
 * Builds the getsendhbinfo request and sends type, num, id and upordown, in that order, as decimal
 * text.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_SendGetDaShangMeInfo :BaseHttpRequest
	{
		public int type;
		public int id;
		public int num;
		public int upordown;
		public PK_CS_SendGetDaShangMeInfo ()
		{
			action = "getsendhbinfo";
		}
		
		public override void Encode ()
		{
			AddFormDic ("type", type.ToString ( ));
			AddFormDic ("num", num.ToString ( ));
			AddFormDic ("id", id.ToString ( ));
			AddFormDic ("upordown", upordown.ToString ( ));
		}
	}
}
