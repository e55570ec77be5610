/*
 * Holds the bar screen's titleBg, which the controller slides between tabs, and forwards the four
 * tab and search clicks to uictrl.
 */
using UnityEngine;

public class UIViewVelleNoPostBarManager : UIViewBase {

    public E.UICtrlVelleNoPostBarManager uictrl;

    public Transform titleBg;

    public void OnClickBarSquare()
    {
        uictrl.OnClickBarSquare();
    }

    public void OnClickHotBarPosts()
    {
        uictrl.OnClickHotBarPosts();
    }

    public void OnClickGoToBar()
    {
        uictrl.OnClickGoToBar();
    }

    public void OnClickBarSearch()
    {
        uictrl.OnClickBarSearch();
    }

}
