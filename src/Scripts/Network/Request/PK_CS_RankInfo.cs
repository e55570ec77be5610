/*
 * Builds the agr request. type is a string sent as rt, and it must be non-null for its ToString
 * call.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_RankInfo:BaseHttpRequest
	{
		public int dzpid;
		public string type;
		public PK_CS_RankInfo ()
		{
			action = "agr";
		}
		
		public override void Encode ()
		{
			AddFormDic ("dzpid", dzpid.ToString ( ));
			AddFormDic ("rt", type.ToString ( ));
		}
	}
}
