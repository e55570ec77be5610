/*
 * Holds three title labels for a rank header row and has no behaviour.
 */
using UnityEngine;

public class UIViewItemRankTitle : UIItemBase
{
    public UILabel TitleLabel;
    public UILabel TitleLabel1;
    public UILabel TitleLabel2;
}
