/*
 * Builds the hotque request; num and the long time value are sent as decimal text.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_ShouyeHotAnswer : BaseHttpRequest
	{
		public int num;
		public long time;
		public PK_CS_ShouyeHotAnswer ()
		{
			action = "hotque";
		}
		
		public override void Encode ()
		{
			AddFormDic ("num", num.ToString ( ));
			AddFormDic ("time", time.ToString ( ));
		}
	}
}
