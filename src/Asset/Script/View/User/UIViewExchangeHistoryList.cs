/*
 * A list item holding an image plus title, jiage and num labels for its controller; each item
 * click is relayed to uictrl.
 */
using UnityEngine;

[UIClass("Data/UI/User/ExchangeHistoryList.prefab", 1008, true, 10)]
public class UIViewExchangeHistoryList : UIItemBase
{
    public E.UICtrlExchangeHistoryList uictrl;
    public UITexture image;
    public UILabel title;
    public UILabel jiage;
    public UILabel num;
    public void OnClickItemHandler()
    {
        uictrl.OnClickItemHandler();
    }
}
