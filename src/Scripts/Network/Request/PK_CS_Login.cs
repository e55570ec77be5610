/*
 * Builds the login request from a phone number, a password and a flag, with the user. prefix on
 * the credentials.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_Login:BaseHttpRequest
	{
		public string PhoneNo;
		public string Password;
        public bool IsCloseLogin;

		public PK_CS_Login ()
		{
			action = "login";
		}

		public override void Encode ()
		{
			AddFormDic ("user.telephonenum", PhoneNo);
			AddFormDic ("user.password", Password);
			// IsCloseLogin goes out as "True" or "False".
			AddFormDic ("iscloselogin", IsCloseLogin.ToString ());
		}
	}
}
