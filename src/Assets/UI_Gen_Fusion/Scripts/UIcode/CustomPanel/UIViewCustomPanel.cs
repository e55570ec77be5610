/*
 * View holding the item root, scroll view and name label, and passing the return button to its
 * controller's OnReturnHandler.
 */
using UnityEngine;

/// <summary>
/// 领鲜卡
/// </summary>
public class UIViewCustomPanel : UIViewBase
{
    public E.UICtrlCustomPanel uictrl;
    public UnityEngine.Transform ItemRoot;
    public UIScrollView ScrollView;
    //UIAutoGen:Field
	public UILabel nameLabel;

    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
    //UIAutoGen:Method;
}
