/*
 * Scene references for one LikeMe info row (avatar, name, the v, ar and realname sprites, star
 * states, content and link) for its controller; the button and user-link clicks are forwarded to
 * uictrl.
 */
using UnityEngine;

public class UIViewItemLikeMeInfoList : UIItemBase
{
    public E.UICtrlItemLikeMeInfo uictrl;
    public UISprite ImageSprite;
    public UITexture ImageTexture;
    public UILabel NameLabel;
    public UISprite v;
    public UISprite ar;
    public UISprite realname;
    public UILabel duration;
    public E.ChangeStarState[] starState;
    public UILabel ContentLabel;
    public UILabel InfoLabel;
    public UILabel linkName;
    public UISprite LinkSprite;

    public void OnClickButtonHandler()
    {
        uictrl.OnClickButtonHandler();
    }

    public void OnOpenUrlUser()
    {
        uictrl.OnOpenUrlUser();
    }
}
