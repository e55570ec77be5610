/*
 * Builds the gau request and sends index as its only form field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetStampsPopular:BaseHttpRequest
	{
		public int index;
		public PK_CS_GetStampsPopular ()
		{
			action = "gau";
		}
		
		public override void Encode ()
		{
			AddFormDic ("index", index.ToString ());
		}
	}
}
