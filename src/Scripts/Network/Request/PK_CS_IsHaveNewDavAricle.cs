/*
 * Builds the isHaveNewDavArtical request. The write-only Id is sent as id, or 0 when unset.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_IsHaveNewDavAricle : BaseHttpRequest
	{
		public PK_CS_IsHaveNewDavAricle ()
		{
			action = "isHaveNewDavArtical";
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
