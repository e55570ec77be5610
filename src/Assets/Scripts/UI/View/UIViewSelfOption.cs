/*
 * Holds the self-option screen's header objects and forwards its three button clicks to the
 * UICtrlSelfOption controller.
 */
using UnityEngine;

public class UIViewSelfOption : UIViewBase {


    public E.UICtrlSelfOption uictrl;

    public Transform topbg;

    public GameObject titleBg;

    public void OnCangpingButtonClick() {
        uictrl.OnCangpingButtonClick();
    }

    public void OnRefreshClickHandler() {
        uictrl.OnRefreshPanel();
    }

    public void OnGainLossClick() {
        uictrl.OnGainLossButtonClick();
    }
}
