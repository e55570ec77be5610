/*
 * Builds the cancelEarlyWaring request and sends the id field as its only form value.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_DelEarlyWaringAction:BaseHttpRequest
	{
		public int id;
		public PK_CS_DelEarlyWaringAction ()
		{
			action = "cancelEarlyWaring";
		}
		public override void Encode ()
		{
			AddFormDic ("id", id.ToString ());
		}
	}
}
