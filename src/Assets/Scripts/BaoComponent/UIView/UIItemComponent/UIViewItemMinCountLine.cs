/*
 * Holds a bar sprite and a controller reference, and forwards no events.
 */
using UnityEngine;

public class UIViewItemMinCountLine : UIItemBase {
    public E.UICtrlItemMinCountLine uictrl;
    public UISprite BarSprite;
}
