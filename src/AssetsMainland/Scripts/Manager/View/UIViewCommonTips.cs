/*
 * Holds the common tips panel's label, sprite and button groups, and forwards its login, register,
 * confirm, cancel and close clicks to the controller in uictrl, which must be set before any
 * button is pressed.
 */
using UnityEngine;

public class UIViewCommonTips : UIViewBase {

    public E.UICtrlCommonTips uictrl;
	public UILabel TipsLabel;
	public UISprite  TipsSprite;
	public Transform SureTrans;
	public Transform LoginorRegieter;
	public Transform SureOrCancelTrans;
	public Transform GrayGroundSprite;
	public Transform WhiteGroundSprite;


	public void OnToLogin()
	{
		uictrl.OnloginClickHander ();
	}

	public void OnToRegister()
	{
		uictrl.OnRegisterClickHandler ();
	}

	public void OnSureClick()
	{
		uictrl.OnSureClick ();
	}
	
	public void OnCancelClick()
	{
		uictrl.OnCancelClick ();
	}

	public void OnCloseTips()
	{
		uictrl.OnCloseTips ();
	}
	
}
