/*
 * Builds the cdo request. It serializes the whole dzpEditConfig list to JSON with LitJson and
 * sends it as the single order field.
 */
using UnityEngine;
using E;
using LitJson;
using System.Collections.Generic;

namespace E
{
	public class PK_CS_HangqingEdit:BaseHttpRequest
	{
		/// <summary>
		/// The list starts empty, so an untouched request sends an empty JSON array.
		/// </summary>
		public List<DzpEditInfo> dzpEditConfig = new List<DzpEditInfo> ();

		public PK_CS_HangqingEdit ()
		{
			action = "cdo";
		}
		
		
		public override void Encode ()
		{
			string jsonSendData=JsonMapper.ToJson (dzpEditConfig);
			AddFormDic ("order",jsonSendData); 
 
		} 
		
	}
}
