/*
 * Item view holding one UITexture; its close handler forwards to E.UICtrlItemBigTexture.
 */
using UnityEngine;

public class UIViewItemBigTexture : UIItemBase
{
    public E.UICtrlItemBigTexture uictrl;
    public UITexture texture;

    public void OnClickTapClose()
    {
        uictrl.OnClickTapClose();
    }
}
