/*
 * A market view deriving from UIViewBase, adding no members.
 */
using UnityEngine;

public class UIViewMarketManager : UIViewBase
{
}
