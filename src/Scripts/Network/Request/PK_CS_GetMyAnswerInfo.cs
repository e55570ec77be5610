/*
 * Builds the myanswerlist request and sends num, then aid, as decimal text.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyAnswerInfo : BaseHttpRequest
	{
		public int num;
		public int aid;
		public PK_CS_GetMyAnswerInfo ()
		{
			action = "myanswerlist";
		}
		
		public override void Encode ()
		{
			AddFormDic ("num", num.ToString ());
			AddFormDic ("aid", aid.ToString ());
		}
	}
}
