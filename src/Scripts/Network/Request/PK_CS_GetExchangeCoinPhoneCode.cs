/*
 * Builds the redcode request and sends PhoneNo unchanged under the telephone key.
 */
using UnityEngine;

namespace E
{ 
	public class PK_CS_GetExchangeCoinPhoneCode : BaseHttpRequest
	{ 
		public string PhoneNo;
		public PK_CS_GetExchangeCoinPhoneCode ()
		{
			action = "redcode";
		}

		public override void Encode ()
		{
        
			AddFormDic ("telephone", PhoneNo);
		}
	}
}
