/*
 * Panel view with a scroll view, root and background whose close tap forwards to
 * E.UICtrlEnlargeTexturePanel.
 */
using UnityEngine;

public class UiViewEnlargeTexturePanel : UIViewBase
{
    public E.UICtrlEnlargeTexturePanel uictrl;

    public UIScrollView scrollview;
    public Transform root;
    public UISprite bg;

    public void OnClickCloseTap()
    {
        uictrl.OnClickCloseTap();
    }
}
