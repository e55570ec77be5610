/*
 * Holds the user self-option list root and scroll view, and forwards the return click to its
 * controller.
 */
using UnityEngine;

public class UIViewUserSelfOption : UIViewBase {


    public E.UICtrlUserSelfOption uictrl;

    public Transform SelfOptionRoot;

    /// <summary>
    /// 大的父层
    /// </summary>
    public UIScrollView ScrollView;

    public void OnReturnClickHandler() {
        uictrl.OnReturnEvent();
    }
}
