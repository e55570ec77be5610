/*
 * Holds the more-bar-posts list references and forwards the return click to uictrl.
 */
using UnityEngine;

public class UIViewMoreBarPostsPanel : UIViewBase {

    public E.UICtrlMoreBarPostsPanel uictrl;

    public Transform itemRoot;

    public UIScrollView ScrollView;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
