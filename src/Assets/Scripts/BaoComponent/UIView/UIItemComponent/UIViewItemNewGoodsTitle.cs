/*
 * Holds three title labels for a header row and has no behaviour.
 */
using UnityEngine;

public class UIViewItemNewGoodsTitle : UIItemBase
{
    public UILabel TitleLabel;
    public UILabel TitleLabel1;
    public UILabel TitleLabel2;
}
