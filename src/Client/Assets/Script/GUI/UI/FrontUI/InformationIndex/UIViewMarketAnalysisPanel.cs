/*
 * Exposes the item root and scroll view, and forwards the return click to uictrl.
 */
using UnityEngine;
using E;
public class UIViewMarketAnalysisPanel : UIViewBase {

	public E.UICtrlMarketAnalysisPanel uictrl;
	public Transform ItemRoot;

	public UIScrollView ScrollView;

	public void OnRerutnHandler()
	{
		uictrl.OnRerutnHandler();
	}
}
