/*
 * Holds the comment index panel's scroll view and item root. It passes the more, return and
 * comment clicks straight to uictrl, without arguments.
 */
using UnityEngine;

public class UIViewCommentIndexPanel : UIViewBase
{
    public E.UICtrlCommentIndexPanel uictrl;
    public Transform ItemRoot;
    public UIScrollView ScrollView;

    public void OnMoreHandler()
    {
        uictrl.OnMoreHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnCommentClickHandler()
    {
        uictrl.OnCommentClickHandler();
    }
}
