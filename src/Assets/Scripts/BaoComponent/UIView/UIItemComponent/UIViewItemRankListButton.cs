/*
 * Shows a rank tab title and its underline object, and sends NGUI clicks to OnClickHandler.
 */
using UnityEngine;

public class UIViewItemRankListButton : UIItemBase
{
    public UILabel TitleLabel;
    public GameObject LineSprite;
    public E.UICtrlItemRankListButton uictrl;

    private void OnClick()
    {
        uictrl.OnClickHandler();
    }
}
