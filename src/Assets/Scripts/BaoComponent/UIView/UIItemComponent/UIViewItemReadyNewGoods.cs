/*
 * Holds name, price, DzpName and count labels and forwards NGUI clicks to OnClickItem.
 */
using UnityEngine;

public class UIViewItemReadyNewGoods : UIItemBase {
    public UILabel NameLabel;
    public UILabel PriceLabel;
    public UILabel DzpNameLabel;
    public UILabel CountLabel;
    public E.UICtrlItemReadyNewGoods uictrl;

    private void OnClick()
    {
        uictrl.OnClickItem();
    }
}
