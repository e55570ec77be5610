/*
 * Button hook for the view: it passes the add-panel click to the `DongtaiManager` instance.
 */
using UnityEngine;

public class UIViewDongtaiManager : UIViewBase
{
    public void OnChangeAddDongtaiPanel()
    {
        E.DongtaiManager.Instance.OnChangeAddDongtaiPanel();
    }
}
