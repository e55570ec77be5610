/*
 * Exposes an item root, a title label and a scroll view, and passes the return click to its
 * controller.
 */
using UnityEngine;

public class UIViewMoreArticlePanel : UIViewBase {	
	public E.UICtrlMoreArticlePanel uictrl;
	public Transform itemRoot;
	public UILabel topName;
	public UIScrollView ScrollView;
	
	public void OnReturnClickHandler () {
		uictrl.OnReturnClickHandler ();
	}
}
