/*
 * Shows a small advertisement texture with two close transforms. A direct click calls
 * uictrl.OnClick, and the two public handlers forward to OnClickHideButon and
 * OnCloseDongtaiButton.
 */
using UnityEngine;

public class UIViewItemSmallAdvTexture : UIItemBase
{
    public UITexture Texture;
    public Transform close1;
    public Transform close2;

    public E.UICtrlItemSmallAdvTexture uictrl;

    void OnClick()
    {
        uictrl.OnClick();
    }

    public void OnClickHideButton()
    {
        uictrl.OnClickHideButon();
    }

    public void OnCloseDongtaiButton()
    {
        uictrl.OnCloseDongtaiButton();
    }
}
