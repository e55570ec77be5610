/*
 * Inputs for recording a goods trade: price and count fields, a profit type popup, a date label
 * with calendar objects, share toggles and a deal type object.
 */
using UnityEngine;

public class UIViewGoodsProfitChangeInfo : UIViewBase
{
    public E.UICtrlGoodsProfitChangeInfo uictrl;

    public UILabel goodsName;
    public UILabel goodsPrice;

    public UIInput inputPrice;
    public UIInput inputCount;
    public UILabel time;
    public UIPopupList profitType;
    public GameObject tips;
    public UILabel tipsLabel;
    public GameObject calendar;
    public GameObject closeCalendar;
    public GameObject shareButton;
    public GameObject noShareButton;
    public GameObject dealtype;
    

    /// <summary>
    /// Each handler forwards to uictrl without any checks of its own.
    /// </summary>
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnClickOKButton()
    {
        uictrl.OnClickOKButton();
    }
    public void OnClickTipsButton()
    {
        uictrl.OnClickTipsButton();
    }
    public void OnClickCalendar()
    {
        // Forwards to the controller's OnClcikCalendar.
        uictrl.OnClcikCalendar();
    }
    public void OnClickShareButton()
    {
        uictrl.OnClickShareButton();
    }
    public void OnClickNoShareButton()
    {
        uictrl.OnClickNoShareButton();
    }
    public void OnClickDealTypeButton()
    {
        uictrl.OnClickDealTypeButton();
    }
}
