/*
 * Scene-side half of a user info screen. Its public fields hold labels, sprites, textures and
 * transforms set up in the scene for E.UICtrlUserInfo to fill. Every public method is a click
 * entry point that passes straight to the method of the same name on uictrl. The class keeps no
 * state and makes no decisions, so all behavior and data handling live in the controller.
 */
using UnityEngine;

public class UIViewUserInfo : UIViewBase
{
    /// <summary>
    /// Must be assigned before any handler fires. Every method dereferences it without a null
    /// check, so an unset reference throws NullReferenceException on the first click.
    /// </summary>
    public E.UICtrlUserInfo uictrl;

    public UILabel NameLabel;
    public UISprite v;
    public UISprite ar;
    public UISprite rzState;
    public UILabel rzLabel;
    public UILabel duration;
    /// <summary>
    /// The length of this array is whatever the scene assigns; nothing in this class reads or
    /// checks it.
    /// </summary>
    public E.ChangeStarState[] stars;
    public UILabel introduction;
    public GameObject pointLabel;
    public UISprite UserImage;
    public UITexture DavImage;
    public GameObject normabelImage;
    public GameObject isregister;

    public UILabel DongtaiNumLabel;
    public UILabel AttentionNumLabel;
    public UILabel FansNumLabel;
    public GameObject FansTishiSprite;
    public UILabel collectionLabel;

    public UIViewMainTagTishi GetCommentNum;
    public UIViewMainTagTishi MyAskNum;
    public UIViewMainTagTishi MyAnswerNum;
    public UISprite tishi;

    public Transform myanswer;
    public Transform tuijian;
    public Transform yuliu;
    public UILabel activityLabel;
    public UITexture activityImage;
    public UISprite activitySprite;

    /// <summary>
    /// Each entry from here down comes as a UITexture and UISprite pair, and this class never
    /// touches either member of a pair.
    /// </summary>
    public UITexture myMessageImage;
    public UISprite myMessageSprite;
    public UITexture myHBImage;
    public UISprite myHBSprite;
    public UITexture myAskImage;
    public UISprite myAskSprite;
    public UITexture yingkuiImage;
    public UISprite yingkuiSprite;
    public UITexture dashangImage;
    public UISprite dashangSprite;
    public UITexture memoImage;
    public UISprite memoSprite;
    public UITexture prewarnImage;
    public UISprite prewarnSprite;
    public UITexture myLikeImage;
    public UISprite myLikeSprite;

    /// <summary>
    /// Each handler is one forwarding call with no argument and no check. The names match the
    /// controller's one to one, so renaming either side breaks the pair.
    /// </summary>
    public void OnPreWarningHandler()
    {
        uictrl.OnPreWarningHandler();
    }

    public void OnAboutUsClickHanlder()
    {
        uictrl.OnAboutUsClickHanlder();
    }

    public void OnSendCommentClickHandler()
    {
        uictrl.OnSendCommentClickHandler();
    }

    public void OnChangeImageClickHandler()
    {
        uictrl.OnChangeImageClickHandler();
    }

    public void OnGetMessageClickHandler()
    {
        uictrl.OnGetMessageClickHandler();
    }

    public void OnMyCoinClickHandler()
    {
        uictrl.OnMyCoinClickHandler();
    }

    public void OnMyAskClickHandler()
    {
        uictrl.OnMyAskClickHandler();
    }

    public void OnClickProfitLossHandler()
    {
        uictrl.OnClickProfitLossHandler();
    }

    public void OnClickDashangHandler()
    {
        uictrl.OnClickDashangHandler();
    }

    /// <summary>
    /// This is distinct from OnGetMessageClickHandler; each one forwards to its own controller
    /// method.
    /// </summary>
    public void OnGetMeMessageClickHandler()
    {
        uictrl.OnGetMeMessageClickHandler();
    }

    public void OnMyDongtaiClickHandler()
    {
        uictrl.OnMyDongtaiClickHandler();
    }

    public void OnMyLikeClickHandler()
    {
        uictrl.OnMyLikeClickHandler();
    }

    public void OnAttentionListClickHandler()
    {
        uictrl.OnAttentionListClickHandler();
    }

    public void OnFansListClickHandler()
    {
        uictrl.OnFansListClickHandler();
    }

    public void OnSettingClickHandler()
    {
        uictrl.OnSettingClickHandler();
    }

    public void OnMyAnswerClickHandler()
    {
        uictrl.OnMyAnswerClickHandler();
    }

    /// <summary>
    /// OnClickMyActivity and OnMyActivityClickHandler forward to two different controller methods,
    /// so they are not interchangeable when binding a button.
    /// </summary>
    public void OnClickMyActivity()
    {
        uictrl.OnClickMyActivity();
    }

    public void OnMyFavoriteClickHandler()
    {
        uictrl.OnMyFavoriteClickHandler();
    }

    public void OnRecommendkHandler()
    {
        uictrl.OnRecommendkHandler();
    }

    public void OnMemoClickHandler()
    {
        uictrl.OnMemoClickHandler();
    }

    public void OnClickRenzhengHandler()
    {
        uictrl.OnClickRenzhengHandler();
    }

    public void OnClickIntroduction()
    {
        uictrl.OnClickIntroduction();
    }

    public void OnMyActivityClickHandler()
    {
        uictrl.OnMyActivityClickHandler();
    }
}
