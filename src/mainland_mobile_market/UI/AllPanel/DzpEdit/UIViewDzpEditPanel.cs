/*
 * Edit panel view that holds the scroll view and two list roots, and forwards its two button
 * clicks to uictrl.
 */
using UnityEngine;

public class UIViewDzpEditPanel : UIViewBase
{
    public E.UICtrlDzpEditPanel uictrl;
    public UIScrollView ScrollView;
    public Transform CanpinRoot;
    public Transform HideList;

    public void OnClickCompleteButton()
    {
        uictrl.OnClickCompleteButton();
    }

    public void OnClickEditInfoChange()
    {
        uictrl.OnClickEditInfoChange();
    }
}
