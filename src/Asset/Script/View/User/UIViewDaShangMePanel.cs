/*
 * Gives its controller the title label, item root and scroll view, and relays the return click.
 */
using UnityEngine;
[UIClass("UI/User/DaShangMePanel")]
public class UIViewDaShangMePanel : UIViewBase
{
    public E.UICtrlDaShangMePanel uictrl;
    public UILabel topname;
    public Transform ItemRoot;
    public UIScrollView ScrollView;
    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
