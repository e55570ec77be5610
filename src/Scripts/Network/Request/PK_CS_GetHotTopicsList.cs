/*
 * Builds the ghl request and sends id and num as decimal form fields.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_GetHotTopicsList : BaseHttpRequest
	{
		public int id;
		public int num;
		public PK_CS_GetHotTopicsList ()
		{
			action = "ghl";
		}
		
		public override void Encode ()
		{
			AddFormDic ("id", id.ToString ());
			AddFormDic ("num", num.ToString ());
		}
	}
}
