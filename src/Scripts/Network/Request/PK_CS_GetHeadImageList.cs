/*
 * Builds the sendhblist request. orderId goes out as aid and orderType as type, followed by num
 * and id.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetHeadImageList : BaseHttpRequest
	{
		public int orderId;
		public int orderType;
		public int num;
		public int id;
		public PK_CS_GetHeadImageList ()
		{
			action = "sendhblist";
		}
		
		public override void Encode ()
		{
			AddFormDic ("aid", orderId.ToString ());
			AddFormDic ("type", orderType.ToString ());
			AddFormDic ("num", num.ToString ());
			AddFormDic ("id", id.ToString ());
		}
	}
}
