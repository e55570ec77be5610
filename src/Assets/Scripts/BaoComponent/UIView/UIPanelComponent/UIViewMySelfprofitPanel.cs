/*
 * Holds a title label and forwards the return button to uictrl.
 */
using UnityEngine;

public class UIViewMySelfprofitPanel : UIViewBase {
    public E.UICtrlMySelfProfitPanel uictrl ;
    public UILabel title ;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler() ;
    }
}
