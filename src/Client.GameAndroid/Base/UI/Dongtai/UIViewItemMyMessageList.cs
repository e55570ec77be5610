/*
 * Holds one message entry's image, title, info, time, content, line and look widgets. The single
 * look click is relayed to uictrl without arguments.
 */
using UnityEngine;

public class UIViewItemMyMessageList : UIItemBase
{
    public E.UICtrlItemMyMessageList uictrl;
    public UISprite Bg;
    public UITexture imgTexture;
    public UILabel TitleLabel;
    public UILabel InfoLabel;
    public UILabel time;
    public UISprite timeBg;
    public UILabel ContentLabel;
    public UISprite LineSprite;
    public UILabel LookLabel;
    public UISprite Line;

    public void OnClickLookHander()
    {
        uictrl.OnClickLookHander();
    }
}
