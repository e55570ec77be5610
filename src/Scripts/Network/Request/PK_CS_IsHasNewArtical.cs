/*
 * Builds the isHaveNewArtical request. It sends articleclassify and count under their own names
 * and articleid under the id key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_IsHasNewArtical:BaseHttpRequest
	{
		public int articleclassify;
		public int count;
		public int articleid;
		public PK_CS_IsHasNewArtical ()
		{
			action = "isHaveNewArtical";
		}
		
		public override void Encode ()
		{
			AddFormDic ("articleclassify", articleclassify.ToString ());
			AddFormDic ("count", count.ToString ());
			AddFormDic ("id", articleid.ToString ());
		}
		
	}
}
