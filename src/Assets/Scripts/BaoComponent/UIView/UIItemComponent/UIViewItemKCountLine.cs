/*
 * Stores a bar sprite, its KDealData record and a date string.
 */
using UnityEngine;

public class UIViewItemKCountLine : UIItemBase {
    public UISprite BarSprite;
    public E.KDealData Data;
    public string Date;
}
