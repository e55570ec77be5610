/*
 * One HBGoods list item with image and background; its click goes to uictrl.
 */
using UnityEngine;

public class UIViewItemHBGoodsList : UIItemBase
{
    public E.UICtrlItemHBGoodsList uictrl;
    public UITexture image;
    public UISprite bg;

    public void OnClickItemHandler()
    {
        uictrl.OnClickItemHandler();
    }
}
