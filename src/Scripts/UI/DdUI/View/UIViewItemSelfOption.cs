/*
 * Watchlist row with price, change and name labels and background sprites. Two click entries reach
 * different controller methods: NGUI's OnClick message on the row, and the public
 * OnItemClickHandler.
 */
using UnityEngine;

public class UIViewItemSelfOption : UIItemBase
{
    public UILabel TitleLabel;
    public UILabel DealpriceLabel;
    public UILabel UpDownLabel;
    public UILabel CurPriceLabel;
    public UISprite BgSprite;
    public UILabel DzpNameLabel;
    public UILabel TopdownLabel;
    public UILabel spriteInfolabel;
    public UISprite spritbg;
    public E.UICtrlItemSelfOption uictrl;

    void OnClick()
    {
       uictrl.OnButtonClickHandler();
    }

    public void OnItemClickHandler()
    {
       uictrl.OnItemClickHandler();
    }
}
