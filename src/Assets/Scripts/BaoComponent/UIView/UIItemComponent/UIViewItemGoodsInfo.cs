/*
 * Holds the labels and sprites of one goods row. A direct NGUI click calls OnGoodsClickHandler,
 * while the public OnItemClickHandler calls a different controller method.
 */
using UnityEngine;

public class UIViewItemGoodsInfo : UIItemBase
{
    public E.UICtrlItemGoodsInfo uictrl;

    public UILabel NameLabel;
    public UILabel RecentPriceLabel;
    public UILabel TopdownLabel;
    public UILabel DealPriceLabel;
    public UISprite BgSprite;
    public UILabel spriteInfo;
    public UISprite spritebg;
    public void OnItemClickHandler()
    {
        uictrl.OnItemClickHandler();
    }

    private void OnClick()
    {
        uictrl.OnGoodsClickHandler();
    }
}
