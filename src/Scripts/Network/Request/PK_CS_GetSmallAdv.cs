/*
 * Builds the gsa request and sends the type field as its only value.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetSmallAdv:BaseHttpRequest
	{
		public int type;
		public PK_CS_GetSmallAdv ()
		{
			action = "gsa";
		}
		
		public override void Encode ()
		{
			AddFormDic ("type", type.ToString ());
		}
	}
}
