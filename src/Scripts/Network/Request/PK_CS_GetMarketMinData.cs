/*
 * Builds the getDayMindeals request. It attaches a new PK_SC_GetMarketMinData response and sends
 * goodsid, an optional start time and minType.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMarketMinData : BaseHttpRequest
	{
		public PK_CS_GetMarketMinData ()
		{
			action = "getDayMindeals";
			response = new PK_SC_GetMarketMinData ();
		}
		
		private int _goodsid;
		private System.DateTime _date;
		private int _minType;

		public int Goodsid {
			get {
				return _goodsid;
			}
			
			set {
				this._goodsid = value;
			}
		}

		public System.DateTime Date {
			get {
				return _date;
			}
			
			set {
				this._date = value;
			}
		}

		public int MinType{
			set{
				_minType=value;
			}
		}


		public override void Encode ()
		{
			AddFormDic ("goodsid", _goodsid.ToString ());
			// An unassigned DateTime equals MinValue, so beginTime is left out unless Date was
			// set.
			if (_date != System.DateTime.MinValue) {
				// Parts are joined by hyphens without zero-padding, so minute 7 is sent as 7.
				// Seconds are dropped.
				AddFormDic ("beginTime", _date.Year + "-" + _date.Month + "-" + _date.Day + "-" + _date.Hour + "-" + _date.Minute);
			}
			AddFormDic ("minType",_minType.ToString());
		}
		

	}
}
