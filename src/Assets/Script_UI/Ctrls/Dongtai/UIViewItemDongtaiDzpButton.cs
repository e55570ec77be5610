/*
 * Button item view whose widgets and single click handler serve E.UICtrlItemDongtaiDzpButton.
 */
using UnityEngine;

public class UIViewItemDongtaiDzpButton : UIItemBase
{
    public E.UICtrlItemDongtaiDzpButton uictrl;
    public UISprite bg;
    public UILabel DzpName;
    public UISprite line;

    public void OnClickDzpNameHandler()
    {
        uictrl.OnClickDzpNameHandler();
    }
}
