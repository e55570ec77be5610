/*
 * Main market index panel view. It exposes the transforms, textures, sprites and labels of its
 * sections (advertisements, rank entries, popular stamp controllers, quiz and question-and-answer
 * areas) and turns each button event into a call on uictrl. No method here holds state or checks
 * input; every public handler forwards in one line, so all behaviour lives in
 * UICtrlMarketIndexPanel. OnClickChangeStammpsPopular is the only handler that passes an argument,
 * and that argument is null.
 */
using UnityEngine;

public class UIViewMarketIndexPanel : UIViewBase {
    public E.UICtrlMarketIndexPanel uictrl;
    public UILabel activityTitle;    
    /// <summary>
    /// The fields are public so that Unity serializes them and they can be assigned in the
    /// inspector. This class never assigns them itself.
    /// </summary>
    public Transform MainGameobject ;
    public Transform SearchLabel ;
    public Transform SearchSprite ;
    public Transform RankTrans ;
    public Transform GuanggaoTrans ;

    public Transform FirstGuangGaoTrans ;
    public Transform ScrollTips ;

    /// <summary>
    /// This field references UICtrlStampsPopular controllers directly rather than their views. The
    /// array length comes from the inspector.
    /// </summary>
    public UICtrlStampsPopular[] StampsPopularList ;
    public UIScrollView ScrollTop;
    public UILabel newGoodsNum ;
    public UILabel depositNum ;
    public UISprite newGoodsSprite;
    public UISprite depositSprite;
    public UITexture rankTexture;
    public UITexture accountTexture;
    public UITexture quotationTexture;
    public UITexture informationTexture;

    public UISprite hangqingSprite;
    public UISprite paihangSprite;
    public UISprite zixunSprite;
    public UISprite shengouSprite;
    public UISprite tuoguanSprite;
    public UISprite kaihuSprite;


    public Transform analysisRoot;
    public Transform articleRoot;

    public Transform populaurPosition;
    public Transform topicRoot1;
    public Transform topicRoot3;

    public Transform taolunTransRoot;
    public Transform fangwenTransRoot;
    public Transform strikeTransRoot;
    public Transform dataCollectionRoot;
    /// <summary>
    /// Reference to a nested UIViewMainTagTishi view, assigned in the inspector.
    /// </summary>
    public UIViewMainTagTishi mynewTip;

    public IndexHotWiseAnswer indexHotAnswer;

    public Transform indexQuizRoot;

    public Transform liveing;
    public UITexture activityTexture;

    public UIScrollViewMove scrollviewMove;

    /// <summary>
    /// None of the handlers below checks uictrl for null, so an unassigned controller throws
    /// NullReferenceException on the first click.
    /// </summary>
    public void OnNewGoodsClickHandler()
    {
        uictrl.OnNewGoodsClickHandler();
    }

    public void OnRankTaolunClickHandler()
    {
        uictrl.OnRankTaolunClickHandler();
    }

    public void OnRankFangwenClickHandler()
    {
        uictrl.OnRankFangwenClickHandler();
    }

    public void OnRankStrikeClickHandler()
    {
        uictrl.OnRankStrikeClickHandler();
    }

    public void OnDepositClickHandler()
    {
        uictrl.OnDepositClickHandler();
    }

    public void OnRefreshClickHandler()
    {
        uictrl.OnRefreshClickHandler();
    }

    public void OnNewAccountClickHandler()
    {
        uictrl.OnNewAccountClickHandler();
    }

    public void OnQuotationClickHandler()
    {
        uictrl.OnQuotationClickHandler();
    }

    public void OnMarketIndexLeft()
    {
        uictrl.OnMarketIndexLeft();
    }

    public void OnZhiBoClickHandler()
    {
        uictrl.OnZhiBoClickHandler();
    }

    public void OnClickPopularTopic()
    {
        uictrl.OnClickPopularTopic();
    }

    public void OnSearchClickHandler()
    {
        uictrl.OnSearchClickHandler();
    }

    /// <summary>
    /// Passes null as the argument to OnClickChangeStampsPopularInfo, so the controller decides
    /// what null means.
    /// </summary>
    public void OnClickChangeStammpsPopular()
    {
        uictrl.OnClickChangeStampsPopularInfo(null);
    }

    public void OnClearFirstGuangGao()
    {
        uictrl.OnClearFirstGuangGao();
    }

    /// <summary>
    /// Calls OnUpdateStampsPopularInfo, which is a different controller method from
    /// OnClickChangeStampsPopularInfo.
    /// </summary>
    public void OnClickUpdateStmpsInfo()
    {
        uictrl.OnUpdateStampsPopularInfo();
    }

    public void OnClickInterlocutionHandler()
    {
        uictrl.OnClickInterlocutionHandler();
    }

    public void OnClickAnalysisMore()
    {
        uictrl.OnClickAnalysisMore();
    }

    public void OnClickArticleMore()
    {
        uictrl.OnClickArticleMore();
    }

    public void OnClickHongBiActivity()
    {
        uictrl.OnClickHongBiActivity();
    }

    public void OnClickReferenceButton()
    {
        uictrl.OnClickReferenceButton();
    }

    public void OnClickMyNewsButton()
    {
        uictrl.OnClickMyNewsButton();
    }

    public void OnClickDateCollection()
    {
        uictrl.OnClickDateCollection();
    }
    /// <summary>
    /// Unlike the three OnRank handlers above, this one calls the general OnRankClickHandler.
    /// </summary>
    public void OnRankClickHandler()
    {
        uictrl.OnRankClickHandler();
    }
}
