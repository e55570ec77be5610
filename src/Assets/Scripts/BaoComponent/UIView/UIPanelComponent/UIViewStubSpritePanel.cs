/*
 * Holds a title, an item root and a scroll view, and forwards the return button to uictrl's
 * OnReturnClickHandler.
 */
using UnityEngine;

public class UIViewStubSpritePanel : UIViewBase
{
    public E.UICtrlStubSpritePanel uictrl;

    public UILabel title;
    public Transform itemRoot;
    public UIScrollView ScrollView;

    public void OnClickReturnButton()
    {
        uictrl.OnReturnClickHandler();
    }
}
