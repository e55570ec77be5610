/*
 * Builds the gdtl request from private paging values exposed as properties, plus two public ids.
 * Encode always sends t, up, num, ui, pointid and dzpid, and adds ti and ii only when they hold
 * text. Ui has a setter only.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_GetDongtaiList : BaseHttpRequest
	{
		private EDongtaiType t;
		private bool up;
		private int num;
		private string ti;
		private string ii;
		private int ui;

		public int id;
		public int dzpid;

		public PK_CS_GetDongtaiList ()
		{
			action = "gdtl";
		}
		
		public override void Encode ()
		{
			AddFormDic ("t", ((int)t).ToString ());
			// bool.ToString gives "True" or "False", so up is sent with a capital first letter.
			AddFormDic ("up", up.ToString ());
			AddFormDic ("num", num.ToString ());
			AddFormDic ("ui", ui.ToString ());
			if (!string.IsNullOrEmpty (ti)) {
				AddFormDic ("ti", ti);
			}
			if (!string.IsNullOrEmpty (ii)) {
				AddFormDic ("ii", ii);
			}

			// The public id field goes out under the pointid key.
			AddFormDic ("pointid",id.ToString());
			AddFormDic ("dzpid",dzpid.ToString());
		}
		
		public EDongtaiType T {
			get {
				return t;
			}
			set {
				t = value;
			}
		}
		
		public bool Up {
			get {
				return up;
			}
			set {
				up = value;
			}
		}
		
		public int Num {
			get {
				return num;
			}
			
			set {
				num = value;
			}
		}
		
		public string Ti {
			get {
				return ti;
			}
			
			set {
				ti = value;
			}
		}
		
		public string Ii {
			get {
				return ii;
			}
			
			set {
				ii = value;
			}
		}
		
		public int Ui {
			set {
				ui = value;
			}
		}
	}

}
