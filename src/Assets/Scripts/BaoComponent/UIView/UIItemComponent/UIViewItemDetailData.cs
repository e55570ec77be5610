/*
 * Shows one deal row (time, price and count labels) and sends NGUI clicks to
 * OnClickFiveLevelButton.
 */
using UnityEngine;

public class UIViewItemDetailData : UIItemBase {
    public E.UICtrlItemDetailData uictrl;
    public UILabel time;
    public UILabel price;
    public UILabel count;

    private void OnClick()
    {
        uictrl.OnClickFiveLevelButton();
    }
}
