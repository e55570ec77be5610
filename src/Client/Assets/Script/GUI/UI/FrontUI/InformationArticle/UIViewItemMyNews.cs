/*
 * Widget references for a my-news row; clicks go to OnClickNewsOne, which reads the row's data.
 */
using UnityEngine;

public class UIViewItemMyNews : UIItemBase
{
    public UILabel TitleLabel;

    public UILabel TimeLabel;

    public UILabel CommentLabel;

    public UITexture image;
    public UIViewMainTagTishi tips;

    public E.UICtrlItemMyNews uictrl;
    private void OnClick()
    {
        uictrl.OnClickNewsOne();
    }
}
