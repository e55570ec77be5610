/*
 * Builds the gif request from the write-only Num and Id plus the public type field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyMessageInfo : BaseHttpRequest
	{
		public PK_CS_GetMyMessageInfo ()
		{
			action = "gif";
		}
		
		int _id;
		int _num;
 

		public int type;

		public int Num {
			set {
				_num=value;
			}
		}

		public int Id {
			set {
				_id=value;
			}
		} 

		public override void Encode ()
		{
			// All three are always sent in the order num, id, type, and unset values go as 0.
			AddFormDic ("num", _num.ToString ());
			AddFormDic ("id", _id.ToString ());
			AddFormDic ("type", type.ToString ());

		}
	}
}
