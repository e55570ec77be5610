/*
 * Holds a date label and two title labels for a group header.
 */
using UnityEngine;

public class UIViewItemReadyNewGoodsDate : UIItemBase 
{
    public UILabel DateLabel;
    public UILabel Title1Label;
    public UILabel Title2Label;
}
