/*
 * A list item with an avatar sprite, a texture and a name label; clicking it calls the
 * controller's OnClickHandler.
 */
using UnityEngine;

public class UIViewSearchUserItem : UIItemBase {
  public E.UICtrlSearchUserItem uictrl;
	public UISprite userImage;
					public UITexture DavImage;
	public UILabel userName;
	private void OnClick () {
      uictrl.OnClickHandler();	
	}
}
