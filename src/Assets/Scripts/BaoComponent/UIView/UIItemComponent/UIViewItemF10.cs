/*
 * Holds two title labels, a line transform and a background sprite.
 */
using UnityEngine;

public class UIViewItemF10 : UIItemBase {

    public UILabel TitleLabel;
    public UILabel TitleLabel1;
    public Transform Line;
    public UISprite Bg;
}
