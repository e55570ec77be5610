/*
 * Holds the price, count, time, total price and property labels of one list row.
 */
using UnityEngine;

public class UIViewItemLargeSingleList : UIItemBase
{
    public UILabel priceLabel;
    public UILabel countLabel;
    public UILabel timeLabel;
    public UILabel totalPriceLabel;
    public UILabel property;
}
