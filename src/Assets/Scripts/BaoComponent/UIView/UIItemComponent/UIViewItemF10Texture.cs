/*
 * Exposes one UITexture for a list item and has no behaviour.
 */
using UnityEngine;

public class UIViewItemF10Texture : UIItemBase
{

    public UITexture Texture;
}
