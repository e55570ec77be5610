/*
 * Builds the getDavArticaleByIdAction request. The write-only Id is sent as id, or 0 when never
 * set.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetDavAricleById : BaseHttpRequest
	{
		
		public PK_CS_GetDavAricleById ()
		{
			action = "getDavArticaleByIdAction";
		}
		
		int _id;

		public int Id {
			set {
				_id = value;
			}
		}


		
		public override void Encode ()
		{
			AddFormDic ("id", _id.ToString ());
		}
	}
}
