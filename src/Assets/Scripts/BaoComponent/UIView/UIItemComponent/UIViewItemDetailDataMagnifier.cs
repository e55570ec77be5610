/*
 * Holds the same time, price and count labels and the same click forwarding as
 * UIViewItemDetailData.
 */
using UnityEngine;

public class UIViewItemDetailDataMagnifier : UIItemBase {
    public E.UICtrlItemDetailDataMagnifier uictrl;
    public UILabel time;
    public UILabel price;
    public UILabel count;

    private void OnClick()
    {
        uictrl.OnClickFiveLevelButton();
    }
}
