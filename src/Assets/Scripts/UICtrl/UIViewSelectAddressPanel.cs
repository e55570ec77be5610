/*
 * Holds the address list's scroll view and item root. Set-default, new-address and return calls go
 * to uictrl without arguments.
 */
using UnityEngine;

public class UIViewSelectAddressPanel : UIViewBase
{
    public E.UICtrlSelectAddressPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public void SetDefaultSuccess()
    {
        uictrl.SetDefaultSuccess();
    }

    public void OnClickNewAddressHandler()
    {
        uictrl.OnClickNewAddressHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
