/*
 * Shows a name label and a sprite; the private OnClick, which NGUI reaches by message name,
 * forwards to uictrl.
 */
using UnityEngine;
[UIClass("Data/UI/User/ItemChooseImage.prefab", 1008, true, 10)]
public class UIViewItemChooseImage : UIItemBase
{
    public E.UICtrlItemChooseImage uictrl;
    public UILabel GoodsNameLabel;
    public UISprite Image;
    void OnClick()
    {
        uictrl.OnClickHandler();
    }
}
