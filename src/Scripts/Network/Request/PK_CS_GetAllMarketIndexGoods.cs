/*
 * Builds the getAllDzpsMarketInfo request and attaches a new PK_SC_GetAllMarketIndexGoods instance
 * as its response object.
 */
using UnityEngine;

namespace E
{ 
	public class PK_CS_GetAllMarketIndexGoods : BaseHttpRequest
	{
		public PK_CS_GetAllMarketIndexGoods ()
		{
			action = "getAllDzpsMarketInfo";
			response = new PK_SC_GetAllMarketIndexGoods ();
		}
 
	} 
}
