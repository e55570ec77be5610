/*
 * Builds the eexlist request and sends eid and num as decimal text.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyExchangHistory:BaseHttpRequest
	{
		public int eid;
		public int num;
		public PK_CS_GetMyExchangHistory ()
		{
			action = "eexlist";
		}
		
		public override void Encode ()
		{
			AddFormDic ("eid", eid.ToString ());
			AddFormDic ("num", num.ToString ());
		}
	}
}
