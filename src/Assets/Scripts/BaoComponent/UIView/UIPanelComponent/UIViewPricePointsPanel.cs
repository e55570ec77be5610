/*
 * Panel view for a price list with price and count columns, each with a label and red and gray
 * up/down arrow objects. Its handlers forward the return and sort clicks to uictrl.
 */
using UnityEngine;

public class UIViewPricePointsPanel: UIViewBase 
{
    public E.UICtrlPricePointsPanel uictrl;

    public UILabel title;
    public Transform itemRoot;
    public UIScrollView ScrollView;
    public UILabel priceLabel;
    public GameObject priceRedUp;
    public GameObject priceRedDown;
    public GameObject priceGrayUp;
    public GameObject priceGrayDown;
    public UILabel countLabel;
    public GameObject countRedUp;
    public GameObject countRedDown;
    public GameObject countGrayUp;
    public GameObject countGrayDown;

    public void OnClickReturnButton()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnClickPriceSort()
    {
        uictrl.OnClickPriceSort();
    }

    /// <summary>
    /// Calls ONClickCountSort, which is spelled with a capital ON on the controller side.
    /// </summary>
    public void OnClickCountSort()
    {
        uictrl.ONClickCountSort();
    }
}
