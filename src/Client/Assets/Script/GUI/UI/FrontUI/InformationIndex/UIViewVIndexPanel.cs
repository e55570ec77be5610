/*
 * Exposes the list references and forwards the refresh and more clicks to uictrl's
 * OnRefreshHandler and OnMoreHandler.
 */
using UnityEngine;
using E;
public class UIViewVIndexPanel : UIViewBase
{
    public UICtrlVIndexPanel uictrl;

    public Transform ItemRoot;

    public UIScrollView ScrollView;

    public void OnRefreshClickHandler()
    {
        uictrl.OnRefreshHandler();
    }
	
	public void OnMoreDongtaiClickHandler()
    {
        uictrl.OnMoreHandler();
    }
}
