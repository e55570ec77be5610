/*
 * Builds the heartbeat request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_HeartBeat : BaseHttpRequest
	{ 
		public PK_CS_HeartBeat ()
		{  
			action = "heartbeat"; 
		}
	}
}
