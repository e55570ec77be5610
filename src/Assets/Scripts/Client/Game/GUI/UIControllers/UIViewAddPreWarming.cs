/*
 * Holds the goods-name and price labels, the four up/down price and rate inputs and the two check
 * boxes of the price-warning editor. It forwards the save and return clicks to uictrl.
 */
using UnityEngine;

public class UIViewAddPreWarming : UIViewBase
{
    public E.UICtrlAddPreWarning uictrl;
    public UILabel GoodsNameLabel;
    public UILabel PriceLabel;
    public UILabel TopOrDownLabel;
    public UIInput UpPriceInput;
    public UIInput DownPriceInput;
    public UIInput UpRateInput;
    public UIInput DownRateInput;
    public EasyCheckBox ProgramCheckBox;
    public EasyCheckBox MessageCheckBox;

    public void SaveButtonClickHandler()
    {
        uictrl.SaveButtonClickHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
