// Stand-in for NGUI's UIWidgetContainer: the base of NGUI's container-like components (buttons, grids, popup lists).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
