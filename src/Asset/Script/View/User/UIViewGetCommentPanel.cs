/*
 * Exposes the title, item root and scroll view to uictrl. OnMoreDongtaiClickHandler calls the
 * controller's OnMoreHandler, and return is relayed as is.
 */
using UnityEngine;
[UIClass("UI/User/GetCommentPanel")]
public class UIViewGetCommentPanel : UIViewBase
{
    public E.UICtrlGetCommentPanel uictrl;
    public Transform ItemRoot;
    public UIScrollView ScrollView;
    public UILabel title;
    public void OnMoreDongtaiClickHandler()
    {
        uictrl.OnMoreHandler();
    }
    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
