/*
 * Builds the newqeslist request and sends num and id as decimal text.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetNewQuestion : BaseHttpRequest
	{
		public int num;
		public int id;
		public PK_CS_GetNewQuestion ()
		{
			action = "newqeslist";
		}
		
		public override void Encode ()
		{
			AddFormDic ("num", num.ToString ());
			AddFormDic ("id", id.ToString ());
		}
	}
}
