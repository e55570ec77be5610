/*
 * View for one activity item: picture, placeholder sprite, count, tip objects and day-to-second
 * countdown labels, with OnClick forwarded to uictrl.
 */
using UnityEngine;

public class UIViewItemActivityZone : UIItemBase
{
    public E.UICtrlItemActivityZone uictrl;
    public UITexture Texture;
    public UISprite UnLoad;
    public UILabel num;
    public GameObject timetip;
    public GameObject texttip;
    public GameObject deadlinetip;
    public UILabel days;
    public UILabel hours;
    public UILabel mins;
    public UILabel seconds;

    public void OnClick()
    {
        uictrl.OnClick();
    }
}
