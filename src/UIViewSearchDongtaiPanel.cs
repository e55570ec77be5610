/*
 * Holds an item root, a scroll view and an empty-result object, and passes the return click to its
 * controller.
 */
using UnityEngine;

public class UIViewSearchDongtaiPanel : UIViewBase {	
	public E.UICtrlSearchDongtaiPanel uictrl;
	public Transform itemRoot;
	public UIScrollView ScrollView;
	public GameObject noneLabel;
	
	public void OnReturnClickHandler () {
		uictrl.OnReturnClickHandler ();
	}
}
