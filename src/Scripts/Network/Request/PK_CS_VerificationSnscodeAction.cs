/*
 * Builds the verificationSnscode request and sends telephone and snscode as given, without
 * WriteUTF.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_VerificationSnscodeAction:BaseHttpRequest
	{
		public string telephone;
		public string snscode;
		public PK_CS_VerificationSnscodeAction ()
		{
			action = "verificationSnscode";
		}
		
		public override void Encode ()
		{
			AddFormDic ("telephone", telephone);
			AddFormDic ("snscode", snscode); 
		}
	}
}
