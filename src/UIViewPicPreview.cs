/*
 * Exposes a path label, a texture and a save tip; the cancel click reaches the controller through
 * OnClickCancle.
 */
using UnityEngine;

public class UIViewPicPreview :UIViewBase {
	
	public E.UICtrlPicPreview uictrl;
	public UILabel imagesPath;
	public UITexture Texture;
	public GameObject Bg;
	public GameObject saveTips;
	/// <summary>
	/// This method has an empty body and calls nothing.
	/// </summary>
	public void OnCancelClickHandler () {
		
	}

	public void OnClickCancle () {
		uictrl.OnCancelClickHandler ();
	}

}
