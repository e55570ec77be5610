/*
 * Builds the changePassWordSendSnscode request and sends PhoneNo unchanged under the telephone
 * key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetChangePassWordPhoneCode:BaseHttpRequest
	{
		public string PhoneNo;
		public PK_CS_GetChangePassWordPhoneCode ()
		{
			action = "changePassWordSendSnscode";
		}

		public override void Encode ()
		{
        
			AddFormDic ("telephone", PhoneNo);
		}
	}
}
