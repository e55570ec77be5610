/*
 * Forwards tip button clicks to its controller; confirming delete also closes the tip afterwards.
 */
using UnityEngine;

public class UIViewCommonMagnifierTips : UIViewBase {

	public E.UICtrlCommonMagnifierTips uictrl;
	public void OnCloseTips()
	{
		uictrl.CloseTips ();
	}
	public void OnSureDelete()
	{
		uictrl.OnSureDelete ();
		uictrl.CloseTips ();
	}
	public void OnNoDelete()
	{
		uictrl.OnNoDeleteOrCancel ();
	}
}
