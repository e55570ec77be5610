/*
 * Holds the widgets of another user's profile page: header with avatar and stars, follow counts,
 * follow and unfollow objects, profit figures and positions for the goods and activity sections.
 * Each public method forwards, without arguments, to a method on uictrl. The view computes and
 * stores nothing else.
 */
using UnityEngine;

public class UIViewOtherUserInfo : UIViewBase
{
    public E.UICtrlOtherUserInfo uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public UISprite topBg;
    public UISprite bg1;

    public Transform namePos;
    public UILabel NameLabel;
    public UISprite v;
    public UISprite arSign;
    public UISprite realName;
    public UILabel duration;
    public E.ChangeStarState[] stars;
    public UILabel introduction;
    public UITexture ImageTexture;
    public UISprite ImageSprite;

    public UILabel GuanzhuNumLabel;
    public UILabel FensiNumLabel;
    public UILabel DongtaiNumLabel;
    public UILabel SelfOptionNumLabel;
    public GameObject GuanzhuGo;
    public GameObject CancelGuanzhuGo;

    public Transform goodsPos;
    public UILabel profitNum;
    public UILabel allprice;
    public UILabel dayper;
    public UILabel totalpeice;
    public UILabel totalper;
    public Transform dongtaiPos;

    public void OnReturnClickHandler()
    {
        // This handler's name differs from its target: it calls uictrl.OnReturnEvent, so renaming
        // either side must keep that link.
        uictrl.OnReturnEvent();
    }

    public void OnOpenUserSelfOptionClickHandler()
    {
        uictrl.OnOpenUserSelfOptionClickHandler();
    }

    public void OnAttentionListClickHandler()
    {
        uictrl.OnAttentionListClickHandler();
    }

    public void OnFansListClickHandler()
    {
        uictrl.OnFansListClickHandler();
    }

    public void OnClickProfit()
    {
        uictrl.OnClickProfit();
    }

    public void OnOtherUserTalking()
    {
        uictrl.OnOtherUserTalking();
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
