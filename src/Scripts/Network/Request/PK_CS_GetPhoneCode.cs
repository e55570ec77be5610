/*
 * Builds the registerSendSnscode request. It attaches a new PK_SC_GetPhoneCode response and sends
 * PhoneNo unchanged as telephone.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetPhoneCode:BaseHttpRequest
	{
        
		public string PhoneNo;

		public PK_CS_GetPhoneCode ()
		{
			action = "registerSendSnscode";
			response = new PK_SC_GetPhoneCode ();
		}

		public override void Encode ()
		{
        
			AddFormDic ("telephone", PhoneNo);
		}
	}
}
