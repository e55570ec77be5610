/*
 * Labels and sprites of one MyAsk list row, filled by its controller; the row click is passed on
 * to uictrl.
 */
using UnityEngine;

public class UIViewItemMyAskList : UIItemBase
{
    public E.UICtrlItemMyAskList uictrl;
    public UILabel content;
    public UILabel state;
    public UILabel timeinfo;
    public UILabel answer;
    public UILabel answerNum;
    public UILabel maohao2;
    public UISprite fengexian;
    public UISprite likemeSprite;
    public UILabel maohao1;
    public UILabel likemeNum;

    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }
}
