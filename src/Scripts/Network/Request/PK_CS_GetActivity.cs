/*
 * Builds the getActivity request; its Encode override adds no form fields.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetActivity:BaseHttpRequest
	{
		public PK_CS_GetActivity ()
		{
			action = "getActivity";
			
		}
		
		public override void Encode ()
		{
			
		}
	}
}
