/*
 * Panel view for a sortable list of single deals. It holds the list root and scroll view, the
 * total labels and bar sprites, and, for each of the four sortable columns (time, price, count,
 * over), a label with red and gray up/down arrow objects. Each public method only forwards one
 * button event to uictrl, which does all the sorting and data work; the view keeps no state of its
 * own.
 */
using UnityEngine;

public class UIViewLargeSinglePanel : UIViewBase
{
    public E.UICtrlLargeSinglePanel uictrl;

    public UILabel title;
    public Transform itemRoot;
    public UIScrollView ScrollView;
    public UILabel ShowListTitle;
    public GameObject showListObj;
    public UILabel buyLabel;
    public UILabel sellLabel;
    public Transform rightPointer;
    public Transform leftPointer;
    public Transform minPointer;
    public UISprite sprite;

    public UISprite countSprite;
	public UISprite turnoverSprite;
    public UISprite dealBg;
    public UISprite countBg;
    public UISprite turnoverBg;

    public UILabel dealCountLabel;
    public UILabel  totalCountLabel;
    public UILabel turnoverLabel;
    public UILabel totalTurnoverLabel;
    public GameObject noData;

    /// <summary>
    /// Each sortable column has four arrow objects. Nothing in this class toggles them, so the
    /// controller decides which arrow is shown.
    /// </summary>
    public UILabel timeLabel;
    public GameObject timeRedUp;
    public GameObject timeRedDown;
    public GameObject timeGrayUp;
    public GameObject timeGrayDown;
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
    public UILabel overLabel;
    public GameObject overRedUp;
    public GameObject overRedDown;
    public GameObject overGrayUp;
    public GameObject overGrayDown;

    public void OnClickReturnButton()
    {
        uictrl.OnReturnClickHandler();
    }

    /// <summary>
    /// This method name starts with ONClick, unlike the controller method it calls.
    /// </summary>
    public void ONClickShowListButton()
    {
        uictrl.OnClickShowListButton();
    }

    public void OnClickTimeSort()
    {
        uictrl.OnClickTimeSort();
    }

    public void OnClickPriceSort()
    {
        uictrl.OnClickPriceSort();
    }

    public void OnClickCountSort()
    {
        uictrl.OnClickCountSort();
    }

    /// <summary>
    /// The over column maps to the controller's OnClickTotalSort.
    /// </summary>
    public void OnClickOverSort()
    {
        uictrl.OnClickTotalSort();
    }
}
