/*
 * Holds the bar square panel's scroll view and item root for uictrl.
 */
using UnityEngine;

public class UIViewBarSquarePanel : UIViewBase
{
    public E.UICtrlBarSquarePanel uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;
}
