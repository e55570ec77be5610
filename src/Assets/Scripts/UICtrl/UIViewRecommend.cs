/*
 * Holds one texture. Share and return clicks are relayed unchanged to uictrl.
 */
using UnityEngine;

public class UIViewRecommend : UIViewBase
{
    public E.UICtrlRecommend uictrl;

    public UITexture texture;

    public void OnShareClickHandler()
    {
        uictrl.OnShareClickHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
