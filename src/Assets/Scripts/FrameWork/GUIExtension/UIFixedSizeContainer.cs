/*
 * A layout container whose UpdateLayout does nothing, so its children and size stay as they were
 * set.
 */
using UnityEngine;

public class UIFixedSizeContainer : UILayoutContainer
{
    public override void UpdateLayout()
    {
    }
}
