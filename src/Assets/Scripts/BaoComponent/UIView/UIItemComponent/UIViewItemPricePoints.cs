/*
 * Holds price, count and percent labels, plus an icon object and a sprite.
 */
using UnityEngine;

public class UIViewItemPricePoints : UIItemBase
{
    public UILabel priceLabel;
    public UILabel countLabel;
    public GameObject ico;
    public UISprite sprite;
    public UILabel percent;
}
