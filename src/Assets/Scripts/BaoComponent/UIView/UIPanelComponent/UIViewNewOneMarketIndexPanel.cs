/*
 * Panel view listing collectibles under CangpinRoot in a scroll view, with a TishiSprite object.
 * Its three handlers forward the return, edit and tip clicks to uictrl.
 */
using UnityEngine;

public class UIViewNewOneMarketIndexPanel : UIViewBase
{
    public E.UICtrlNewOneMarketIndexPanel uictrl;

    public Transform CangpinRoot;
    public UIScrollView ScrollView;
    public GameObject TishiSprite;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnClickEditButton()
    {
        uictrl.OnClickEditButton();
    }

    public void OnClickTishiHandler()
    {
        uictrl.OnClickTishiHandler();
    }
}
