/*
 * Unity view for an information list panel that hands its more-button click to the uictrl
 * controller.
 */
using UnityEngine;

public class UIViewInformationListPanel : UIViewBase
{
	public E.UICtrlInformationListPanel uictrl;

	public Transform	ItemRoot;
	public Transform	GetMoreButton;

	public UIViewInformationListPanel()
	{
	}

    public void OnMoreClickHandler()
    {
        uictrl.OnMoreClickHandler();
    }
}
