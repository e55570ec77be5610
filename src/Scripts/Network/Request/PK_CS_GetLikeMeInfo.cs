/*
 * Builds the wpm request from three private values, each set through a write-only property.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetLikeMeInfo : BaseHttpRequest
	{
		public PK_CS_GetLikeMeInfo ()
		{
			action = "wpm";
		}
		
		int _updown;
		int _id;
		int _num;

		public int Num {
			set {
				_num = value;
			}
		}

		public int Id {
			set {
				_id = value;
			}
		}

		public int Updown {
			set {
				_updown = value;
			}
		}
		
		public override void Encode ()
		{
			// Fields go out in the order num, updown, id, and any property never assigned is sent
			// as 0.
			AddFormDic ("num", _num.ToString ());
			AddFormDic ("updown", _updown.ToString ());
			AddFormDic ("id", _id.ToString ());

		}
	}
}
