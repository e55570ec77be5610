/*
 * Holds the go-to-bar panel's list, labels, line and empty-state tip, and forwards its two tab
 * clicks to uictrl.
 */
using UnityEngine;

public class UIViewGoToBarPanel : UIViewBase
{
    public E.UICtrlGoToBarPanel uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;

    public UILabel attenBarLabel;

    public UILabel recomBarLabel;

    public Transform line;

    public UILabel tipNonebar;

    public void OnClickAttenBarPosts()
    {
        this.uictrl.OnClickAttenBarPosts();
    }

    public void OnClickRecomHotBar()
    {
        this.uictrl.OnClickRecomHotBar();
    }
}
