/*
 * Builds the gal request from four integer fields, each sent under its own name, attentionOrfans
 * included. Unset fields go as 0.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_GetAttentionList : BaseHttpRequest
	{
		public int ui;
		public int attentionOrfans;
		public int id;
		public int num;
		public PK_CS_GetAttentionList ()
		{
			action = "gal";
		}
		
		public override void Encode ()
		{
			AddFormDic ("ui", ui.ToString ());
			AddFormDic ("attentionOrfans", attentionOrfans.ToString ());
			AddFormDic ("id", id.ToString ());
			AddFormDic ("num", num.ToString ());
		}
	}

}
