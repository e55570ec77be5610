/*
 * Binds an advertisement texture and forwards NGUI clicks to its controller.
 */
using UnityEngine;

public class UIViewItemAdvertisementTexture : UIItemBase
{
    public UITexture Texture;

    public E.UICtrlItemAdvertisementTexture uictrl;

    private void OnClick()
    {
        uictrl.OnClick();
    }
}
