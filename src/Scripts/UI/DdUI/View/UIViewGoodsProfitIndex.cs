/*
 * Scene references for a single goods profit screen. It is laid out like the dzp screen but adds a
 * goods name, a separate delete button and extra handlers. Every handler forwards to uictrl and
 * keeps no state of its own.
 */
using UnityEngine;

public class UIViewGoodsProfitIndex : UIViewBase
{
    public E.UICtrlGoodsProfitIndex uictrl;

    public Transform deleteItemRoot;
    public Transform itemRoot;
    public Transform dilution;
    public GameObject editButton;
    public GameObject completeButton;
    public GameObject deleteButton;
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

    public UILabel goodsName;

    public UILabel totalValue;

    public GameObject deleteSure;

    public UISprite floatSprite;
    public UISprite accumuSprite;
    public UISprite flpSprite;
    public UISprite accupSprite;

    public UIScrollView scrollView;

    public GameObject tips;
    public UILabel tipLabel;

    public void OnClickReturnButton()
    {
        uictrl.OnClickReturnButton();
    }
    /// <summary>
    /// The goods name is clickable and forwards like the buttons do.
    /// </summary>
    public void OnClickGoodsNameButton()
    {
        uictrl.OnClickGoodsNameButton();
    }
    public void OnClickEditButton()
    {
        uictrl.OnClickEditButton();
    }
    public void OnClickAddButton()
    {
        uictrl.OnClickAddButton();
    }
    /// <summary>
    /// Delete has two entries, the row button and the top button, each mapped to its own controller
    /// method.
    /// </summary>
    public void OnClickDeleteButton()
    {
        uictrl.OnClickDeleteButton();
    }
    public void OnClickTopDeleteButton()
    {
        uictrl.OnClickTopDeleteButton();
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
    /// <summary>
    /// Switching accumulated and floating profit is also left entirely to the controller.
    /// </summary>
    public void ChangeAccumuProfit()
    {
        uictrl.ChangeAccumuProfit();
    }
    public void ChangeFloatProfit()
    {
        uictrl.ChangeFloatProfit();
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
