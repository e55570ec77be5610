/*
 * Stores a line sprite, a bar sprite, a KDealData record and a date string.
 */
using UnityEngine;

public class UIViewItemKLine : UIItemBase
{
    public UISprite LineSprite;
    public UISprite BarSprite;
    public E.KDealData Data;
    public string Date;
}
