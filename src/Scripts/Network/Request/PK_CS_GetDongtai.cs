/*
 * Builds the dt request from two private values, exposed as T and I.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_GetDongtai : BaseHttpRequest
	{
		private EContentType t;
		private int i;
		public PK_CS_GetDongtai ()
		{
			action = "dt";
		}
		
		public override void Encode ()
		{
			// The EContentType is cast to its underlying integer, so the enum's number is sent,
			// not its name.
			AddFormDic ("t", ((int)t).ToString ());
			AddFormDic ("i", i.ToString ());
		}
		
		public EContentType T {
			get {
				return t;
			}
			set {
				t = value;
			}
		}
		
		public int I {
			get {
				return i;
			}
			
			set {
				i = value;
			}
		}
		

	}

}
