/*
 * Builds the getoutin request and sends the id field under the gid key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMovementCapital:BaseHttpRequest
	{
		public int id;
		public PK_CS_GetMovementCapital ()
		{
			action = "getoutin";
		}
		
		public override void Encode ()
		{
			AddFormDic ("gid", id.ToString ());
		}
	}
}
