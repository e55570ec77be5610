/*
 * Exposes the title, item root, scroll view and notip object to uictrl. OnMoreDongtaiClickHandler
 * forwards to OnMoreHandler, and return forwards unchanged.
 */
using UnityEngine;
[UIClass("UI/User/RelatedTomePanel")]
public class UIViewGetRelatedTomePanel : UIViewBase
{
    public E.UICtrlGetRelatedTomePanel uictrl;
    public Transform ItemRoot;
    public UIScrollView ScrollView;
    public UILabel title;
    public GameObject notip;
    public void OnMoreDongtaiClickHandler()
    {
        uictrl.OnMoreHandler();
    }
    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
