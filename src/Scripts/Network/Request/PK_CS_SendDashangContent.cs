/*
 * Builds the sendhb request; the hongbi field is sent under num, after type and id.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_SendDashangContent:BaseHttpRequest
	{
		public int type;
		public int id;
		public int hongbi;
		public PK_CS_SendDashangContent ()
		{
			action = "sendhb";
		}
		
		public override void Encode ()
		{
			AddFormDic ("type", type.ToString ( ));
			AddFormDic ("id", id.ToString ( ));
			AddFormDic ("num", hongbi.ToString ( ));
		}
	}
}
