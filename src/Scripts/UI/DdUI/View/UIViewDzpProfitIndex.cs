/*
 * Scene references for a dzp profit detail screen: normal and delete item roots, edit and complete
 * buttons, delete panels, and profit labels with their transforms and sprites, plus a scroll view
 * and a tips box.
 */
using UnityEngine;

public class UIViewDzpProfitIndex : UIViewBase
{
    public E.UICtrlDzpProfitIndex uictrl;

    public Transform deleteItemRoot;
    public Transform itemRoot;
    public Transform dilution;
    public GameObject editButton;
    public GameObject completeButton;
    public GameObject topTitle;
    public GameObject deleteTopTitle;
    public GameObject deletePanel;

    public UILabel dilutionLabel;
    public UILabel curPriceLabel;
    public UILabel floatprofit;
    public UILabel floatProfitPercent;
    public UILabel accumuprofit;
    public UILabel accumuProfitPercent;
    public Transform fpTrans;
    public Transform fppTrans;
    public Transform acpTrans;
    public Transform acppTrans;
    public UILabel dailyProfitLabel;

    public UILabel totalValue;

    public GameObject deleteSure;

    public UISprite floatSprite;
    public UISprite accumuSprite;
    public UISprite flpSprite;
    public UISprite accupSprite;

    public UIScrollView scrollView;

    public GameObject tips;
    public UILabel tipLabel;
    public UILabel dzpName;

    /// <summary>
    /// Every handler only forwards to uictrl and keeps no state, so that field must be assigned
    /// before any button fires.
    /// </summary>
    public void OnClickReturnButton()
    {
        // Return, edit, add, delete panel, complete, confirm, cancel, tips and cancel-delete each
        // reach the controller method of the same name.
        uictrl.OnClickReturnButton();
    }
    public void OnClickEditButton()
    {
        uictrl.OnClickEditButton();
    }
    public void OnClickAddButton()
    {
        uictrl.OnClickAddButton();
    }
    public void OnClickDeletePanelButton()
    {
        uictrl.OnClickDeletePanelButton();
    }
    public void OnClickCompleteButton()
    {
        uictrl.OnClickCompleteButton();
    }
    public void OnClickSure()
    {
        uictrl.OnClickSure();
    }
    public void OnClickCancel()
    {
        uictrl.OnClickCancel();
    }

    public void OnClickTipsButton()
    {
        uictrl.OnClickTipsButton();
    }

    public void OnClickCancelDelete()
    {
        uictrl.OnClickCancelDelete();
    }
}
