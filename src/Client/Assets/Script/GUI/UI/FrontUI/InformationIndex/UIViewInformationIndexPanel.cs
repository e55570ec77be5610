/*
 * Holds the panel's scene references and passes its three clicks to uictrl, with no logic of its
 * own.
 */
using UnityEngine;
using E;
public class UIViewInformationIndexPanel : UIViewBase {

	/// <summary>
	/// Must be set before any click arrives, because each handler calls through it with no null
	/// check.
	/// </summary>
	public E.UICtrlInfomationIndexPanel uictrl;

	public Transform AnnouncementRoot;

	public Transform AnalysisRoot;

	public Transform ItemRoot;

	public UIScrollView ScrollView;

	public Transform MoretopItem;

	public Transform MoreItem;

	public Transform DownSign;

	public Transform Refresh;

	public Transform Morepanel;

	public void OnRefreshClickHandler()
	{
		uictrl.OnRefreshHandler();
	}

	public void OnMoreitemClickhandler()
	{
        uictrl.OnMoreitemClickhandler();
	}

	public void OnReturnHandler()
	{
		uictrl.OnReturnHandler();
	}
}
