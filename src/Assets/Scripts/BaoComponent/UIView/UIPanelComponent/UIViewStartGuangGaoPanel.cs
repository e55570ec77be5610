/*
 * Holds the advertisement texture StatrGuanggao and a num label. Click and close events forward to
 * uictrl.
 */
using UnityEngine;

public class UIViewStartGuangGaoPanel : UIViewBase
{
    public E.UICtrlStartGuangGaoPanel uictrl;

    public UITexture StatrGuanggao;

    public UILabel num;

    public void OnClick()
    {
        uictrl.OnClick();
    }

    public void OnCloseClickHandler()
    {
        uictrl.OnCloseClickHandler();
    }
}
