/*
 * Request that sends the caller-set id and num as form fields under a fixed action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetIndexQuiz:BaseHttpRequest
	{
		public int id;
		public int num;

		public PK_CS_GetIndexQuiz ()
		{
			action = "egetbettinginfolist";
		}
		
		public override void Encode ()
		{
			// Fields the caller never set are sent as "0", the int default.
			AddFormDic ("id", id.ToString ());
			AddFormDic ("num", num.ToString ());
		}
	}
}
