/*
 * View holding the item root and scroll view, and passing the return button to uictrl's
 * OnRerutnHandler.
 */
using UnityEngine;

public class UIViewDataCollectionPanel : UIViewBase
{
    public E.UICtrlDataCollectionPanel uictrl;
    public UnityEngine.Transform ItemRoot;
    public UIScrollView ScrollView;
    //UIAutoGen:Field

    public void OnRerutnHandler()
    {
        uictrl.OnRerutnHandler();
    }
    //UIAutoGen:Method;
}
