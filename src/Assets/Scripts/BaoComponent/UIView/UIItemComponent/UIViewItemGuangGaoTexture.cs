/*
 * Shows an advertisement texture and sends NGUI clicks to the controller's OnItemClick.
 */
using UnityEngine;

public class UIViewItemGuangGaoTexture : UIItemBase
{
    public UITexture Texture;

    public E.UICtrlItemGuangGaoTexture uictrl;

    private void OnClick()
    {
        uictrl.OnItemClick();
    }

    void Start()
    {
    }
}
