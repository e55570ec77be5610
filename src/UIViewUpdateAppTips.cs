/*
 * Holds a background, content text and a bottom area; the escape and OK clicks each go to the
 * matching controller handler.
 */
using UnityEngine;

public class UIViewUpdateAppTips : UIViewBase
{
    public UISprite Bg;
    public UILabel TipContent;
    public Transform Bottom;
    public E.UICtrlUpdateAppTips uictrl;

    public void OnClickESC()
    {
        uictrl.OnClickESCHandler();
    }

    public void OnClickOK()
    {
        uictrl.OnClickOKHandler();
    }
}
