/*
 * Holds an item root and a scroll view, and passes the return click to its controller.
 */
using UnityEngine;

public class UIViewSearchUserPanel : UIViewBase {
	
	public E.UICtrlSearchUserPanel uictrl;
	public Transform itemRoot;
	public UIScrollView ScrollView;
	
	
	public void OnReturnClickHandler () {
		uictrl.OnReturnClickHandler ();
	}

}
