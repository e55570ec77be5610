/*
 * Builds the getarea request and sends the type field as its only value.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyDallanorActivity:BaseHttpRequest
	{
		public int type;
		public PK_CS_GetMyDallanorActivity ()
		{
			action = "getarea";
		}
		
		public override void Encode ()
		{
			AddFormDic ("type", type.ToString ());
		}
		
	}
}
