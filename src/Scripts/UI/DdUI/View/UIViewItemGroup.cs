/*
 * Group row view with no fields beyond those of UIItemBase.
 */
using UnityEngine;

public class UIViewItemGroup : UIItemBase
{
}
