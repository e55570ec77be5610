/*
 * Panel view derived from UIViewBase that declares no members of its own.
 */
using UnityEngine;

public class UIViewMutiGoodsMarket : UIViewBase 
{

}
