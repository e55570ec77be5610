/*
 * Scene references for one user row (avatar, name, star states, the v, arSign and realname
 * sprites, info, and the GuanzhuGo and QuxiaoGuanzhuGo objects) for its controller; the row,
 * Guanzhu and cancel-Guanzhu clicks are forwarded to uictrl.
 */
using UnityEngine;

public class UIViewItemUserInfo : UIItemBase
{
    public E.UICtrlItemUserInfo uictrl;
    public UISprite ImageSprite;
    public UITexture ImageTexture;
    public GameObject normabelImage;
    public UILabel NameLabel;
    public UILabel duration;
    public E.ChangeStarState[] starState;
    public UISprite v;
    public UISprite arSign;
    public UISprite realname;
    public UILabel InfoLabel;
    public GameObject Bg;
    public GameObject GuanzhuGo;
    public GameObject QuxiaoGuanzhuGo;

    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }

    public void OnGuanzhuClickHandler()
    {
        uictrl.OnGuanzhuClickHandler();
    }

    public void OnCancelGuanzhuClickHandler()
    {
        uictrl.OnCancelGuanzhuClickHandler();
    }
}
