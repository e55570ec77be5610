/*
 * Builds the gum request and sends ui as its only form field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetUserInfo:BaseHttpRequest
	{
		public int ui;
		public PK_CS_GetUserInfo ()
		{
			action = "gum";
		}
		public override void Encode ()
		{
			AddFormDic ("ui", ui.ToString ());
		}
	}
}
