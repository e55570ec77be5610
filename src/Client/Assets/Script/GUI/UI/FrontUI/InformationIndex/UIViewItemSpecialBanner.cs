/*
 * Banner item with a texture and sprite; clicks go to the controller.
 */
using UnityEngine;
using E;
public class UIViewItemSpecialBanner : UIItemBase
{
	public UITexture Texture;

	public UISprite sprite;
	public UICtrlItemSpecialBanner uictrl;

	private void OnClick()
	{
		uictrl.OnClick();
	}
}
