/*
 * Exposes a tips label and passes the close and confirm clicks straight to its controller.
 */
using UnityEngine;

public class UIViewInterlocutionTips : UIViewBase {
	
	public E.UICtrlInterlocutionTips uictrl;
	public UILabel TipsLabel;
	
	public void OnCloseTips () {
		uictrl.OnCloseTips ();
	}

	public void OnClickSureHandler () {
		uictrl.OnClickSureHandler ();
	}
}
