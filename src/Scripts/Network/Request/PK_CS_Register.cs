/*
 * Builds the regiester request from the sign-up fields. Account fields get the user. prefix, and
 * the code is sent as snscode.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_Register:BaseHttpRequest
	{
		public string PhoneNo;
		public string Username;
		public string Password;
		public string Code;
        public bool IsCloseLogin;
        public int image;

		public PK_CS_Register ()
		{
			action = "regiester";
		}

		public override void Encode ()
		{
			// The username passes through WriteUTF, while password, phone and code go as given.
			AddFormDic ("user.username", WriteUTF (Username));
			AddFormDic ("user.password", Password);
			AddFormDic ("user.telephonenum", PhoneNo);
			AddFormDic ("snscode", Code);
            // The image key always carries the literal text 17.
            AddFormDic("image", "17");
			AddFormDic ("iscloselogin", IsCloseLogin.ToString());
		}
	}
}
