/*
 * List item view that forwards its more-button click to uictrl.OnMoreClickHandler.
 */
using UnityEngine;
using E;
public class UIViewItemMoreInformation : UIItemBase {

	public UICtrlItemMoreInformation uictrl;

	public UILabel ContentLabel;

	public void OnMoreBUttonClickHandler()
	{
		uictrl.OnMoreClickHandler();
	}
	
}
