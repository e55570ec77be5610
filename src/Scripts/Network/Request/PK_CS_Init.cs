/*
 * Builds the init request; its Encode override adds no form fields.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_Init : BaseHttpRequest
	{
		public PK_CS_Init ()
		{
			action = "init";  
		}
		
		public override void Encode ()
		{
			
		}
	}
}
