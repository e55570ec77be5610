/*
 * Request for the "getCommentList" action; Encode adds four integers and one flag as form fields.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetComment : BaseHttpRequest
	{
		public int orderid;
		public int type;
		public int id;
		public int num;
		public bool isReturn;
		
		public PK_CS_GetComment ()
		{
			action = "getCommentList";
		}
		
		public override void Encode ()
		{
			AddFormDic ("orderid", orderid.ToString ());
			AddFormDic ("type", type.ToString ());
			AddFormDic ("id", id.ToString ());
			AddFormDic ("num", num.ToString ());
			// bool.ToString yields "True" or "False" with a capital first letter, so that exact
			// casing is sent under the lowercase key "isreturn".
			AddFormDic ("isreturn", isReturn.ToString ());
		}

		
	}
}
