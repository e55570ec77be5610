/*
 * Builds the getmore request from four integers and two flags.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetOpenComment:BaseHttpRequest
	{
		public int maintype;
		public int mainid;
		public int type;
		public int id;
		public bool isUpComment;
		public bool isHotComment;
		
		public PK_CS_GetOpenComment ()
		{
			action = "getmore";
		}
		
		public override void Encode ()
		{
			AddFormDic ("type", type.ToString ());
			AddFormDic ("id", id.ToString ());
			AddFormDic ("maintype", maintype.ToString ());
			AddFormDic ("mainid", mainid.ToString ());
			// The flags are renamed to up and hot and sent as "True" or "False" by bool.ToString.
			AddFormDic ("up", isUpComment.ToString ());
			AddFormDic ("hot", isHotComment.ToString ());
		}
		
	}
}
