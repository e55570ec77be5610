/*
 * Exposes a single line sprite and has no behaviour.
 */
using UnityEngine;

public class UIViewItemMinLine : UIItemBase 
{
    public UISprite LineSprite;
}
