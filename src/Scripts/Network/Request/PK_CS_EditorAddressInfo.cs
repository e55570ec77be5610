/*
 * Builds the addorupdateadress request from an address record and sends each field under an
 * adress. prefix.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_EditorAddressInfo:BaseHttpRequest
	{
		public int id;
		public string username;
		public string telephone;
		public string zipcode;
		public string address;
		public PK_CS_EditorAddressInfo ()
		{
			action = "addorupdateadress";
		}
		
		public override void Encode ()
		{
			// id goes as plain decimal text and is sent even when left at 0, while every text
			// field below passes through WriteUTF first.
			AddFormDic ("adress.id", id.ToString ( ));
			AddFormDic ("adress.username", WriteUTF (username));
			AddFormDic ("adress.telephone", WriteUTF (telephone));
			AddFormDic ("adress.zipcode", WriteUTF (zipcode));
			AddFormDic ("adress.adress",WriteUTF( address));
			
			
		}
	}
}
