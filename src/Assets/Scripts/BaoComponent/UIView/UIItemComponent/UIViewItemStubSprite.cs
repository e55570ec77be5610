/*
 * Holds date, time, type and info labels and a controller reference.
 */
using UnityEngine;

public class UIViewItemStubSprite : UIItemBase
{
    public E.UICtrlItemStubSprite uictrl;
    public UILabel date;
    public UILabel time;
    public UILabel type;
    public UILabel info;
}
