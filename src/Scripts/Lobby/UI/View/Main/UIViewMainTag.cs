/*
 * Holds the NGUI references for the bottom tab bar and forwards clicks to the UICtrlMainTag set in
 * uictrl. Most click methods first send a statistics event; the press-message and mine handlers
 * forward without one. OnSwipe turns left and right swipe gestures into Messenger broadcasts.
 */
using UnityEngine;
using E;

public class UIViewMainTag : UIViewBase
{
    /// <summary>
    /// 自选Button
    /// </summary>
    public UIButton SelfOptionButton;

    /// <summary>
    /// 行情Button
    /// </summary>
    public UIButton HangqingButton;

    /// <summary>
    /// 资讯Button
    /// </summary>
    public UIButton ZixunButton;

    /// <summary>
    /// 动态Button
    /// </summary>
    public UIButton MessageButton;

    /// <summary>
    /// 我的Button
    /// </summary>
    public UIButton MyButton;

    /// <summary>
    /// Tab label colours are set by the controller: indexLabel is market, selfLabel self-option,
    /// zhuntiLabel information, dynimicLabel message and bar, and myLabel mine.
    /// </summary>
    public UILabel indexLabel;
    public UILabel selfLabel;
    public UILabel zhuntiLabel;
    public UILabel dynimicLabel;
    public UILabel myLabel;

    /// <summary>
    /// Each tab has a trio: the built-in sprite, the downloaded unselected texture (Normal) and the
    /// downloaded selected texture.
    /// </summary>
    public UISprite selfSprite;
    public UITexture selfNormal;
    public UITexture selfTexture;

    public UISprite hangqingSprite;
    public UITexture hangqingNormal;
    public UITexture hangqingTexture;

    public UISprite zixunSprite;
    public UITexture zixunNormal;
    public UITexture zixunTexture;

    public UISprite messageSprite;
    public UITexture normalMessageNormal;
    public UITexture pressMessageTexture;

    public UISprite mineSprite;
    public UITexture mineNormal;
    public UITexture mineTexture;

    /// <summary>
    /// 新消息的数量提醒
    /// </summary>
    public UIViewMainTagTishi myInfoNumber;

    public UIViewMainTagTishi HangqingTishi;

    public UIViewMainTagTishi ZixunTishi;

    public UIViewMainTagTishi MessageTishi;

    /// <summary>
    /// 界面回调
    /// </summary>
    public UICtrlMainTag uictrl;

    /// <summary>
    /// 首页行情与动态的关注标记
    /// </summary>
    public Transform sign;

    /// <summary>
    /// uictrl is assigned in UICtrlMainTag.Init; until then every forwarding call here would hit a
    /// null reference.
    /// </summary>
    public void OnSelfOptionClickHandler()
    {
        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.NBSelfChoice, -1, -1, -1, string.Empty);
        uictrl.OnSelfOptionClickHandler();
    }

    public void OnHangqingClickHandler()
    {
        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.NBIndex, -1, -1, -1, string.Empty);

        uictrl.OnHangqingClickHandler();
    }

    public void OnZixunClickHandler()
    {
        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.NBNews, -1, -1, -1, string.Empty);
        uictrl.OnZixunClickHandler();
    }

    public void OnMessageClickHandler()
    {
        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.NBDynamicState, -1, -1, -1, string.Empty);
        uictrl.OnMessageClickHandler();
    }

    public void OnPressMessageClickHandler()
    {
        uictrl.OnPressMessageClickHandler();
    }

    public void OnMyClickHandler()
    {
        uictrl.OnMyClickHandler();
    }

    /// <summary>
    /// Receives swipe messages because the controller points the swipe recognizer at this object
    /// when it opens; directions other than left and right are ignored.
    /// </summary>
    private void OnSwipe(SwipeGesture gesture)
    {
        if (gesture.Direction == FingerGestures.SwipeDirection.Right)
        {
            Messenger.Broadcast("SwipeRightEvent");
        }
        else if (gesture.Direction == FingerGestures.SwipeDirection.Left)
        {
            Messenger.Broadcast("SwipeLeftEvent");
        }
    }
}
