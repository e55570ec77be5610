/*
 * Builds the deleteadress request. Encode sends id as text, which is 0 when it was never assigned.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_DeleteAddressRequest:BaseHttpRequest
	{
		public int id;
		public PK_CS_DeleteAddressRequest ()
		{
			action = "deleteadress";
		}
		
		public override void Encode ()
		{
			AddFormDic ("id", id.ToString ( ));
			
		}
	}
}
