/*
 * Holds references to its controller and several UI parts, with no behaviour of its own.
 */
using UnityEngine;

public class UIViewJiaZaiTips : UIViewBase {
	public E.UICtrlJiaZaiTips uictrl;
	public Transform jiazaiBg;
	public UISprite Rotate;
	public UILabel loading;
	public Transform NetWorkTip;
}
