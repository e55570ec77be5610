/*
 * Empty view bound to a prefab on the top UI layer.
 */
using UnityEngine;

namespace E
{
    [UIAttribute("UIPrefab/HBScDaitongyong", EUILayerID.Top, false)]
    public class UIViewShanDeletePanel : UIViewBase
    {

    }
}
