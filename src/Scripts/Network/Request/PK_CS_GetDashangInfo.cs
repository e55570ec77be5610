/*
 * Builds the sendhbinfo request and sends type, then id, as decimal form fields.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetDashangInfo : BaseHttpRequest
	{
		public int type;
		public int id;
		public PK_CS_GetDashangInfo ()
		{
			action = "sendhbinfo";
		}
		
		public override void Encode ()
		{
			AddFormDic ("type", type.ToString ());
			AddFormDic ("id", id.ToString ());
		}
	}
}
