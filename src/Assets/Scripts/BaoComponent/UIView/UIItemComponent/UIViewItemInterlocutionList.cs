/*
 * Holds one question-and-answer label and a TweenColor for a list entry.
 */
using UnityEngine;

public class UIViewItemInterlocutionList : UIItemBase {
    public E.UICtrlItemInterlocutionList uictrl;
    public UILabel interlocution;
    public TweenColor tween;
}
