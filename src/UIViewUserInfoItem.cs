/*
 * A user row with an avatar, labels, follow and unfollow objects and star widgets. A click on the
 * row and each of the two follow buttons calls its own controller handler.
 */
using UnityEngine;

public class UIViewUserInfoItem : UIItemBase {
    public E.UICtrlUserInfoItem uictrl;
	public UISprite userImage;
					public UITexture DavImage;
	public UILabel userName;
	public UILabel infoLabel;
	public GameObject guanzhu;
	public GameObject quxiaoGuanzhu;
	public GameObject Bg;
	public GameObject normabelImage;
	public UISprite v;
	public UISprite arSign;
	public UILabel duration;
	/// <summary>
	/// Star widgets whose count is whatever the serialized array holds.
	/// </summary>
	public E.ChangeStarState[] stars;
    public UISprite realname;
	/// <summary>
	/// NGUI delivers OnClick as a message, so this private method still receives clicks on the row.
	/// </summary>
	private void OnClick () {
   	   uictrl.OnClickHandler();	
	}
	
	public void OnGuanzhuClickHandler () {
	   uictrl.OnGuanzhuClickHandler();	
	}
	
	public void OnCancelGuanzhuClickHandler () {
	   uictrl.OnCancelGuanzhuClickHandler();	
	}
}
