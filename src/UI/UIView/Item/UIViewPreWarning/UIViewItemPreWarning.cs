/*
 * One PreWarning row: goods and dzp labels plus a delete button that forwards to uictrl.
 */
using UnityEngine;

public class UIViewItemPreWarning : UIItemBase
{
    public E.UICtrlItemPreWarning uictrl;
    public UILabel GoodsNameLabel;
    public UILabel DzpNameLabel;
    public UIButton DeleteButton;

    public void OnDeleteClickHandler()
    {
        uictrl.OnDeleteClickHandler();
    }
}
