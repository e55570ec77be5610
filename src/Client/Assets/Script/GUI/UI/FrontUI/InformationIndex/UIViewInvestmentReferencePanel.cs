/*
 * Exposes the panel's references and forwards the return click to uictrl, which must be assigned
 * first.
 */
using UnityEngine;
using E;
public class UIViewInvestmentReferencePanel : UIViewBase {

	public E.UICtrlInvestmentReferencePanel uictrl;
	public Transform AnnouncementRoot;

	public UIScrollView ScrollView;

	public Transform Refresh;

	public void OnReturnClick()
	{
		uictrl.OnReturnClick();
	}
}
