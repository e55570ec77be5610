/*
 * Scene references for one DaShang list row (avatar sprite and texture, name, star states, time,
 * count, link and title) for its controller; both clicks go straight to uictrl.
 */
using UnityEngine;

public class UIViewItemDaShangList : UIItemBase
{
    public E.UICtrlItemDaShangList uictrl;
    public UISprite bg;
    public UISprite UserImage;
    public UITexture UserTexture;
    public UILabel NameLabel;
    public UILabel duration;
    public E.ChangeStarState[] starState;
    public UILabel TimeInfo;
    public UILabel num;
    public Transform linkTrans;
    public UISprite LinkSprite;
    public UILabel TitleLabel;
    public Transform line;

    public void OnLinkClickHandler()
    {
        uictrl.OnLinkClickHandler();
    }

    public void OnClickButtonHandler()
    {
        uictrl.OnClickButtonHandler();
    }
}
