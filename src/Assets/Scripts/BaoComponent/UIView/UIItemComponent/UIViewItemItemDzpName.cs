/*
 * Holds four labels for one row and forwards its button handler to a UICtrlItemRankDzpName
 * controller.
 */
using UnityEngine;

public class UIViewItemItemDzpName : UIItemBase
{
    public UILabel GoodsLabel;
    public UILabel DzpNameLabel;
    public UILabel CurPriceLabel;
    public UILabel ChangeRateLabel;

    public E.UICtrlItemRankDzpName uictrl;

    public void OnButtonClickHandler()
    {
        uictrl.OnButtonClickHandler();
    }
}
