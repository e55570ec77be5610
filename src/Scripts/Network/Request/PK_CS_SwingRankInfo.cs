/*
 * Builds the zfr request and sends dzpid as its only form field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_SwingRankInfo:BaseHttpRequest
	{
		public int dzpid;
		public PK_CS_SwingRankInfo ()
		{
			action = "zfr";
		}
		
		public override void Encode ()
		{
			AddFormDic ("dzpid", dzpid.ToString ( ));
		}
	}
}
