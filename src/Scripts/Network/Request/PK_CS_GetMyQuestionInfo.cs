/*
 * Builds the mqlist request. questionId is sent under the plain id key after num.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyQuestionInfo : BaseHttpRequest
	{
		public int num;
		public int questionId;
		public PK_CS_GetMyQuestionInfo ()
		{
			action = "mqlist";
		}
		
		public override void Encode ()
		{
			AddFormDic ("num", num.ToString ());
			AddFormDic ("id", questionId.ToString ());
		}
	}
}
