/*
 * Builds the usersingout request; its Encode override adds no form fields.
 */
using UnityEngine;

namespace E
{ 
	public class PK_CS_Logout:BaseHttpRequest
	{
		public PK_CS_Logout ()
		{
			action = "usersingout";

		}
		
		public override void Encode ()
		{
			
		}
	}
}
