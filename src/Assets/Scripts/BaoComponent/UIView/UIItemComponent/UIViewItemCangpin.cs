/*
 * Holds the labels and sprites of one collectible row and forwards its button events to uictrl. A
 * plain click and the public OnButtonClickHandler both reach the same controller method.
 */
using UnityEngine;

public class UIViewItemCangpin : UIItemBase
{
    public UILabel TitleLabel;
    public UILabel DealpriceLabel;
    public UILabel UpDownLabel;
    public UILabel CurPriceLabel;
    public UISprite BgSprite;
    public UILabel StateLabel;
    public UISprite StickSprite;
    public UISprite HideSprite;
    public UILabel Showlabel;

    public E.UICtrlItemCangpin uictrl;

    public void OnButtonClickHandler()
    {
        uictrl.OnButtonClickHandler();
    }

    /// <summary>
    /// NGUI sends OnClick to components on an object whose collider is clicked, so this path works
    /// even though the method is private.
    /// </summary>
    private void OnClick()
    {
        uictrl.OnButtonClickHandler();
    }

    public void OnClickStickButton()
    {
        uictrl.OnClickStickButton();
    }

    public void OnClickHideButton()
    {
        uictrl.OnClickHideButton();
    }

    public void OnClickShowButton()
    {
        uictrl.OnClickShowButton();
    }
}
