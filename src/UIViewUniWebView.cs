/*
 * Holds a title label; the close click calls the controller's CloseWebHandler.
 */
using UnityEngine;
	
public class UIViewUniWebView : UIViewBase {

	public E.UICtrlUniWebView UICtrl;
	
	public UILabel TitleLabel;

	public void OnCloseClickHandler () {
		UICtrl.CloseWebHandler();
	}
}
