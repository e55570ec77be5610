/*
 * Holds the scene references for one list item: labels, star states, preview textures, like and
 * unlike buttons, source and bottom objects. Each click handler forwards to uictrl, so uictrl must
 * be assigned before the item receives input.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIViewItemBarDongtaiList : UIItemBase
{
    public UILabel NameLabel;

    public UILabel InfoLabel;

    public E.ChangeStarState[] starState;

    public UILabel ContentLabel;

    public UILabel CommentLabel;

    public List<UITexture> ShowTexture;

    public UILabel LikeLabel;

    public E.UICtrlItemBarDongtaiList uictrl;

    public UITexture ImageTexture;

    public UILabel title;

    public UISprite Bg;

    public GameObject LikeButton;

    public GameObject UnLikeButton;

    public GameObject VSprite;

    public UISprite arSign;

    public UILabel readNum;

    public UISprite realName;

    public UILabel duration;

    public UILabel source;

    public Transform bottom;

    public GameObject sourceParent;

    public void OnClickContentHandler()
    {
        this.uictrl.OnClickDongtai();
    }

    public void OnShareClickHandler()
    {
        this.uictrl.OnShareClickHandler();
    }


    public void OnPinglunClickHandler()
    {
        this.uictrl.OnPinglunClickHandler();
    }

    public void OnLikeClickHandler()
    {
        this.uictrl.OnLikeClickHandler();
    }

    public void OnUnLikeClickHandler()
    {
        this.uictrl.OnUnLikeClickHandler();
    }

    public void OnClickUserHandler()
    {
        this.uictrl.OnClickUserHandler();
    }

    public void OnClickHandler()
    {
        this.uictrl.OnClickHandler();
    }

    public void OnClikTextureHandler(GameObject go)
    {
        // The texture's GameObject name is its index and must parse as an int. For example, an
        // object named "2" calls OnClickTexture(2), and a non-numeric name makes int.Parse throw.
        this.uictrl.OnClickTexture(int.Parse(go.name));
    }
}
