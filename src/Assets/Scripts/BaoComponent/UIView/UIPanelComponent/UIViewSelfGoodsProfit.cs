/*
 * Panel view with an item root, a scroll view and a search input. Return and search-text-change
 * events go to uictrl unchanged.
 */
using UnityEngine;

public class UIViewSelfGoodsProfit : UIViewBase
{
    public E.UICtrlSelfGoodsProfit uictrl;

    public Transform itemroot;
    public UIInput searchInputText;
    public UIScrollView scrollView;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void SearchTextChange()
    {
        uictrl.SearchTextChange();
    }
}
