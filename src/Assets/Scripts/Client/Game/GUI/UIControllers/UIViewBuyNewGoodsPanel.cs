/*
 * Holds one list button, one container, one scroll view and one label for each of the Ready, Ing
 * and Done sub-panels. It forwards only the return click to uictrl.
 */
using UnityEngine;

public class UIViewBuyNewGoodsPanel : UIViewBase
{
    public E.UICtrlBuyNewGoodsPanel uictrl;
    public E.UICtrlItemNewGoodsListButton ReadyNewGoodsButton;
    public E.UICtrlItemNewGoodsListButton IngNewGoodsButton;
    public E.UICtrlItemNewGoodsListButton DoneNewGoodsButton;
    public GameObject ReadyNewGoodsGo;
    public GameObject IngNewGoodsGo;
    public GameObject DoneNewGoodsGo;
    public UIScrollView ReadyScrollView;
    public UIScrollView IngScrollView;
    public UIScrollView DoneScrollView;
    public UILabel ReadyOnlyBtn;
    public UILabel IngBtn;
    public UILabel DoneBtn;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
