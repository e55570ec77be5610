/*
 * Builds the getFiveMinTopDownRankInfo request and sends dzpid as its only form field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_FiveMinTopDownRankInfo:BaseHttpRequest
	{
		public int dzpid;
		public PK_CS_FiveMinTopDownRankInfo ()
		{
			action = "getFiveMinTopDownRankInfo";
		}
		
		public override void Encode ()
		{
			AddFormDic ("dzpid", dzpid.ToString ());
		}
	}
}
