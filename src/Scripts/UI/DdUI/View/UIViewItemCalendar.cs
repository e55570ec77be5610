/*
 * Calendar row view exposing one label for its time text.
 */
using UnityEngine;

public class UIViewItemCalendar : UIItemBase
{
    public UILabel time;
}
