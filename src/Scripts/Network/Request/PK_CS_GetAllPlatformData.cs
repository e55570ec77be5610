/*
 * Builds a request whose action text matches its response type's name, and attaches a new response
 * instance.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetAllPlatformData : BaseHttpRequest
{
	public PK_CS_GetAllPlatformData ()
	{
		action = "PK_SC_GetAllPlatformData";
		response = new PK_SC_GetAllPlatformData ();
	}

}

}
