/*
 * Holds the labels, sprite, button and move panel for a one-button message, and passes only the
 * cancel click to its controller.
 */
using UnityEngine;

public class UIViewOneButtonMsg : UIViewBase {
	public E.UICtrlOneButtonMsg uictrl;
	public UILabel TipsLabel;
	public UISprite TipsSprite;
	public Transform ButtonTrans;
	public UILabel TipsMoreLabel;

	public GameObject TipsMovePanel;
	
	public UILabel title;

	public void OnCancelClickHandler () {
		uictrl.OnCancelClickHandler ();
	}
	
}
