/*
 * Holds a head texture, a sprite and a number label for uictrl, and has no click handlers.
 */
using UnityEngine;

public class UIViewItemHeadImage : UIItemBase
{
    public E.UICtrlItemHeadImage uictrl;
    public UITexture HeadImage;
    public UISprite HeadSprite;
    public UILabel num;
}
