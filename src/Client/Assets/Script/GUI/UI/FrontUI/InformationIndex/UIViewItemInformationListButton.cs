/*
 * Widget references for an information list button; a click calls the controller's OnClickHandler.
 */
using UnityEngine;
using E;
public class UIViewItemInformationListButton : UIItemBase {
	public int id;
	public UILabel TitleLabel;

	public GameObject LineSprite;
	
	public UICtrlItemInformationListButton uictrl;

	public UISprite bg_white;
	
	private void OnClick()
	{
		uictrl.OnClickHandler();
	}
}
