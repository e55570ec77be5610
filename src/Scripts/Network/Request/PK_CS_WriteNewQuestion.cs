/*
 * Builds the addque request. num, after conversion to text, and content both pass through
 * WriteUTF.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_WriteNewQuestion : BaseHttpRequest
	{
		public string content;
		public int num;
		public PK_CS_WriteNewQuestion ()
		{
			action = "addque";
		}
		
		public override void Encode ()
		{
			AddFormDic ("num", WriteUTF (num.ToString ()));
			AddFormDic ("content", WriteUTF (content));
		}
	}
}
