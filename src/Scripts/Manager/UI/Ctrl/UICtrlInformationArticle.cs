/*
 * Shows one article inside a UniWebView component on the panel's GameObject and surrounds it with
 * native controls for comments, collecting, likes, sharing and Dashang. The article is picked by
 * InformationManager's CommentType together with ArticleId or VId. Open reads that type and id,
 * fires the article, comment-list and Dongtai requests, builds the web view through OpenURL, and
 * then enters the comment or article state based on the last entry of GUIManager.returnList. Later
 * results arrive through the events registered in Awake, and most of those handlers do nothing
 * unless the panel is initialised and open. The flags _isShowComment, isCanReturn, isRefurbish and
 * isCloseWeb are shared between handlers and decide when ShowOrHide, OnTweenPosFinish,
 * OnRefurbishWeb and WebShow bring the page back.
 */
using UnityEngine;
using System;

namespace E
{
    /// <summary>
    /// UI controller bound to UIViewInformationArticle. _cachedView, _uiTrans, _isOpen and _isInit
    /// are not declared here and come from the base class chain.
    /// </summary>
    [UICtrlBase]
    public class UICtrlInformationArticle : UICtrlViewRelateBase<UIViewInformationArticle>
    {
        /// <summary>
        /// Cached result of the lazy lookup in Instance. It is filled on first access and reused
        /// after that.
        /// </summary>
        private static UICtrlInformationArticle _instance;

        /// <summary>
        /// Text shown in TitleLabel. Outside code sets it through Title, and ChangeTitle rewrites
        /// two specific values.
        /// </summary>
        private string _title;
        /// <summary>
        /// The UniWebView component currently attached to this panel's GameObject. Every OpenURL or
        /// ReshOpenUrl call replaces it.
        /// </summary>
        private UniWebView _webView;

        /// <summary>
        /// Content kind of the page, copied from InformationManager.CommentType in Open. Only
        /// Artical and DavArtical lead to requests and a URL.
        /// </summary>
        private EContentType type;
        /// <summary>
        /// Id that goes with type: ArticleId for Artical, VId for DavArtical. For any other type,
        /// Open leaves the previous value in place.
        /// </summary>
        private int id;
        /// <summary>
        /// True while the comment area is in front, and ShowOrHide will not show the web view while
        /// it is set. OnPingLunClickHandler sets it and OnTweenPosFinish clears it.
        /// </summary>
        private bool _isShowComment;

        /// <summary>
        /// Set when the page sends the dashang message. The next OnRefurbishWeb then rebuilds the
        /// page through OpenURL instead of only showing it again, and clears the flag.
        /// </summary>
        private bool isRefurbish = false;
        /// <summary>
        /// Share payload built from a share message and handed to ShareManager.
        /// </summary>
        private UniWebInfo _uniWebInfo;

	    /// <summary>
	    /// Top web view inset as a fraction of the screen height, truncated to int when the
	    /// controller is constructed. On a 1280-pixel-high screen this is 1280 × 0.0984375 = 126.
	    /// </summary>
	    private int topInset=(int)(Screen.height*0.0984375f);
	    /// <summary>
	    /// Bottom inset, using the same rule: 1280 × 0.0625 = 80 on a 1280-pixel-high screen. Both
	    /// insets keep the screen height seen at construction, even if the screen later changes.
	    /// </summary>
	    private int bottomInset=(int)(Screen.height*0.0625f);

	    /// <summary>
	    /// False after the comment state is entered and true after returning from it.
	    /// OnTweenPosFinish shows the web view only while this is true.
	    /// </summary>
	    private bool isCanReturn=true;

	    /// <summary>
	    /// Chosen by the tips message: true when it carried more than one argument. In that case
	    /// WebShow closes the panel after the tip is confirmed instead of showing the page again.
	    /// </summary>
	    private bool isCloseWeb=false;

        /// <summary>
        /// Latest Dongtai item whose type and id match this page. It supplies the like state and
        /// like count, and OnLikeClickHandler does nothing until it is set.
        /// </summary>
        private EDongtaiItem _data;
        /// <summary>
        /// Colour made from the components 224, 62 and 63 on a 0–255 scale.
        /// </summary>
        public static Color BgColor=new Color(224f/255f,62f/255f,63f/255f);

        public static UICtrlInformationArticle Instance
        {
            // Looks the controller up in GUIManager on first use and caches it in the static
            // field. Once the field is set, it is never looked up again.
            get { return _instance ?? (_instance = GUIManager.Instance.GetUI<UICtrlInformationArticle>()); }
        }

        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }


        public override void Awake()
        {
            // Listeners are registered once here. The handlers check _isInit and _isOpen
            // themselves, because these events can fire while the panel is closed.
            base.Awake();

            // Collect-state changes for either content kind refresh the collect and uncollect
            // buttons.
            AddListener("OnSelfArticleUpdate", UpdateArticleOptionState);
            AddListener("OnSelfDongtaiUpdate", UpdateArticleOptionState);

            // Comment updates for both content kinds share UpdateCommentItem, which reads the list
            // that matches the current type.
            AddListener("OnUpdateVArticleComment", UpdateCommentItem);
            AddListener("OnUpdateInformationArticleComment", UpdateCommentItem);

            AddListener("ChangeTitle",ChangeTitle);

            // Carries the content type and id that the update belongs to.
            AddListener<EContentType, int>("UpdateDashangState", UpdateDashangState);

            AddListener("DashangArticleSuccess", DashangArticleSuccess);

            // UpdatePinglunCount reuses DashangArticleSuccess. A count update therefore also
            // refreshes the count label, stores the Dashang state as Gone and shows the grey
            // sprite.
            AddListener("UpdatePinglunCount",DashangArticleSuccess);

            AddListener("LoginUpdateDashang", LoginUpdateDashang);
            AddListener("OnRefurbishWeb", OnRefurbishWeb);

            AddListener("UpdateCommentItemPool",UpdateCommentItemPool);
            // OnArticleItem filters Dongtai results by type and id before one of them replaces
            // _data.
            AddListener<EDongtaiItem>("OnUpdateDongtaiArticle", OnArticleItem);

            AddListener<EContentType, int>("OnArticleLikeUpdate", OnUpdateArticleLike);
        }

        public override bool Init()
        {
            // Nothing is set up when the base initialisation fails.
            if (!base.Init())
                return false;

            // Gives the view a back-reference to this controller.
            _cachedView.uictrl = this;



            return  true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            // A false result from base Open stops before any request or web view work.
            if (!base.Open(value, ignoreAnim))
                return false;
            #region 重复代码
            // Removes the web view left from a previous opening. DestroyImmediate removes the
            // component at once, so OpenURL below does not find it on the GameObject.
            if(_webView!=null)
            {
                _webView.Show(false,UniWebViewTransitionEdge.None);
                UnityEngine.Object.DestroyImmediate(_webView);
                _webView = null;
            }
            #endregion
            
            // The sprite starts as 打赏灰色 until UpdateDashangState reports the real state.
            _cachedView.dashangSprite.spriteName="打赏灰色";

            // Type and id are read from InformationManager on every Open, so CommentType and
            // ArticleId or VId must be set before the panel is opened.
            type = InformationManager.Instance.CommentType;
            if(type==EContentType.Artical)
            {
                // Article kind: the id comes from ArticleId and the article is requested from
                // InformationData, together with the newest comments, passing a count argument of
                // 10.
                id = InformationManager.Instance.ArticleId;
                AppManager.Instance.InformationData.GetArticleById(InformationManager.Instance.ArticleId);
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Artical, InformationManager.Instance.ArticleId, 10);
            }
            if(type==EContentType.DavArtical)
            {
                // Dav article kind: the id comes from VId and the item is requested from VData,
                // together with the newest comments, passing a count argument of 10.
                id = InformationManager.Instance.VId;
                AppManager.Instance.VData.GetArticleById(InformationManager.Instance.VId);
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.DavArtical, InformationManager.Instance.VId, 10);
            }
            // Requests the Dongtai record for this type and id. OnArticleItem accepts only an item
            // with this same pair.
            AppManager.Instance.DongtaiData.SendGetDongtaiRequest(type, id);
            // Creates and loads the web view. OpenURL shows it only while _isShowComment is false.
            OpenURL();

            UpdateArticleOptionState();

            UpdateDashangState(type, id);

            // A fresh open resets the comment scroll view to local y -1 with clip offset y 1. An
            // open through the return path keeps the old scroll position.
            if(!InformationManager.Instance.OpenByReturn)
            {
                _cachedView.commentScrollView.transform.localPosition=new Vector3(0,-1,0);
                _cachedView.commentScrollView.GetComponent<UIPanel>().clipOffset=new Vector2(0,1);
            }
            else
            {
                // Shows the page directly rather than through ShowOrHide, so this happens even
                // while _isShowComment is set.
                _webView.Show(false,UniWebViewTransitionEdge.None);
            }

            // With an empty return cache, the comment state is entered, which also adds a cache
            // entry with common false. Otherwise the last entry's common flag picks the state:
            // true restores the article state through OnPingLunReturnHandler, and false enters the
            // comment state.
            if(GUIManager.Instance.returnList.Count==0)
            {
                _cachedView.pinglun.SetActive(false);
                OnPingLunClickHandler();
            }
            else
            {
                EReturnCach back=GUIManager.Instance.returnList[GUIManager.Instance.returnList.Count-1];
                if(back.common)
                {
                    _cachedView.pinglun.SetActive(false);
                    OnPingLunReturnHandler();
                }
                else
                {
                    OnPingLunClickHandler();
                }
            }
            
            return true;
        }

        void OpenURL()
        {
            // Title must have been set through Title before this runs.
            _cachedView.TitleLabel.text = _title;

            // Any UniWebView already on the GameObject is removed after its insets handler is
            // detached, and a fresh component is added in its place. Each load therefore starts
            // from a new component.
            _webView = _uiTrans.gameObject.GetComponent<UniWebView>();
            if (_webView != null)
            {
                _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
                UnityEngine.Object.DestroyImmediate(_webView);

                _webView = null;

                _webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
            else
            {
                _webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
            // Published on AppManager so that other code can reach the current web view.
            AppManager.Instance.WebView=_webView;
            // The address is GameIP plus a path chosen by type, followed by the id. For ArticleId
            // 42 it is GameIP + "/gabitj?ad=42&title=1". Types other than the two article kinds
            // leave url unset.
            if (type == EContentType.Artical)
            {
                _webView.url = AppManager.Instance.GameIP + "/gabitj?ad=" + InformationManager.Instance.ArticleId+"&title=1";
            }
            else if (type == EContentType.DavArtical)
            {
                _webView.url = AppManager.Instance.GameIP + "/gadtj?ad=" + InformationManager.Instance.VId+"&title=1";
            }

            // The back button is enabled and key codes are routed to OnReceivedKeyCode, which
            // chooses between web back navigation and leaving the comment state.
            _webView.backButtonEnable = true;
            _webView.OnReceivedKeyCode += OnReceivedKeyCode;

            // Insets come from InsetsForScreenOreitation, and messages sent by the page go to
            // OnReceivedMessage.
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            _webView.OnReceivedMessage += OnReceivedMessage;

            _webView.SetSpinnerLabelText("加载中...");

            // Loads the page, then shows it unless the comment area is in front.
            _webView.Load();
            ShowOrHide(true);
        }
        public void ReshOpenUrl(string againUrl)
        {
            // Same steps as OpenURL, but the address has no "&title=1" suffix. For VId 7 it is
            // GameIP + "/gadtj?ad=7".
            _cachedView.TitleLabel.text = _title;

            _webView= _uiTrans.gameObject.GetComponent<UniWebView>();
            if (_webView != null)
            {
                _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
                UnityEngine.Object.DestroyImmediate(_webView);

                _webView = null;

                _webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
            else
            {
                _webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
            AppManager.Instance.WebView=_webView;
            if (type == EContentType.Artical)
            {
                _webView.url = AppManager.Instance.GameIP + "/gabitj?ad=" + InformationManager.Instance.ArticleId;
            }
            else if (type == EContentType.DavArtical)
            {
                _webView.url = AppManager.Instance.GameIP + "/gadtj?ad=" + InformationManager.Instance.VId;
            }

           _webView.backButtonEnable=true;
           _webView.OnReceivedKeyCode += OnReceivedKeyCode;
  
           _webView.InsetsForScreenOreitation+=InsetsForScreenOreitation;
           _webView.OnReceivedMessage += OnReceivedMessage;

           _webView.SetSpinnerLabelText("加载中...");

           _webView.Load();
           ShowOrHide(true);
        }
        public void ChangeTitle()
        {
            // Only two exact title values are replaced with longer forms; any other title is shown
            // unchanged. A null _title throws at the Equals call.
            if(_title.Equals("话题"))
            {
                _title="今日话题";
            }
            else if(_title.Equals("公告"))
            {
                _title="最新公告";
            }
            _cachedView.TitleLabel.text=_title;
        }

        public override bool Close(bool ignoreAnim)
        {
            // When the base refuses to close, nothing is reset.
            if (!base.Close(ignoreAnim))
                return false;

            // Closing on the return path leaves the web view, comments, like state and title
            // untouched.
            if(InformationManager.Instance.OpenByReturn)
            {
                return true;
            }

            _cachedView.TitleLabel.text = string.Empty;
            // The web view is stopped, hidden and its cache cleaned, but the component itself
            // stays until the next Open or OpenURL replaces it. The comment input label and its
            // underline width of 720 are reset here as well.
            if(_webView!=null)
            {
              CloseWeb(_webView); 
              _cachedView.pinglunLabel.text="我来说两句";

                _cachedView.pinglunLine.width=720;
            }

          
            // Clears the topic panel's ismainTopic flag, which the statistics chains in this class
            // check first.
            UICtrlTopicInformationPanel.Instance.ismainTopic=false;   

            // Resets the comment list, comment count, like images and like count to their empty
            // state for the next article.
            _cachedView.commentCtrl.Clear();
            _cachedView.commentCount.text="0";

            _cachedView.likeImage.gameObject.SetActive(false);
            _cachedView.unLikeImage.gameObject.SetActive(true);

            _cachedView.likeNum.text="0";
            return true;
        }

        public void ShowOrHide(bool flag)
        {
            // Shows the page only when asked to show and the comment area is not in front; every
            // other case hides it, so ShowOrHide(true) can still hide. _webView must not be null.
            if(flag&&!_isShowComment)
            {
             _webView.Show(false,UniWebViewTransitionEdge.None);    
            }
            else
            {
              _webView.Hide(false,UniWebViewTransitionEdge.None);   
            }
        }

        private void CloseWeb(UniWebView webView)
        {
            // Stops loading, hides without a transition and cleans the cache. The component is not
            // destroyed.
            webView.Stop();
            webView.Hide(false, UniWebViewTransitionEdge.None);
            webView.CleanCache();
        }

        private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
        {
            // Portrait and every other orientation get the same insets: topInset above,
            // bottomInset below and nothing at the sides.
            if (orientation == UniWebViewOrientation.Portrait)
            {
                return new UniWebViewEdgeInsets(topInset, 0, bottomInset, 0); // top, left, bottom, right
            }
            return new UniWebViewEdgeInsets(topInset, 0, bottomInset, 0);
        }

        
        private void OnReceivedKeyCode(UniWebView webView,int keyCode)
        {
             // Ignored while the panel is not open or not initialised.
             if(!_isOpen||!_isInit)return;
            
                // When otherInfo's x is above 360, the key is treated as back navigation through
                // OnReturnEvent. Otherwise it leaves the comment state through
                // OnPingLunReturnHandler. SwipeLeftEvent applies the same rule.
                if(_cachedView.otherInfo.transform.localPosition.x>360)
                {
                    OnReturnEvent();
                }
                else
                {
                  if(_isOpen)
                  {
                        OnPingLunReturnHandler();   
                  }
                }
            
        }

        public void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
            // The path picks one action below; a path that matches none of them does nothing.
            if(!_isInit||!_isOpen) return;
            var path = message.path;
            if (path == "return")
            {
                // return: goes back in web history, or closes the page and runs the base return
                // when there is no history.
                OnReturnEvent();
            }

            // closeWeb: stops and hides the page, then closes this panel through
            // GUIFrontUIManager.
            if (path == "closeWeb")
            {
               CloseWeb(_webView);
               GUIFrontUIManager.Instance.CloseUI(this); 
            }

            // returnUserInfo: runs the same back step, then returns to the user info panel through
            // UserManager.
            if (path == "returnUserInfo")
            {
               OnReturnEvent();

               UserManager.Instance.ReturnUserInfoPanel();
            }

            // opentype: logs only the first argument value and leaves the method.
            if (path == "opentype")
            {
                var argsDictionary = message.args;
                foreach (var pair in argsDictionary)
                {
                    Debug.Log("webtype: " + pair.Value);
                    return;
                }
            }

            // tips: the page is stopped and hidden before the tip appears, and WebShow is
            // registered as the confirm callback to decide what happens next. With two arguments,
            // isCloseWeb is set and confirming closes the panel; with one, the page reappears.
            if (path == "tips")
            {
                webView.Stop();
                webView.Hide(false, UniWebViewTransitionEdge.None);

                var argsDictionary = message.args;
                // With no arguments a fixed message is shown, isCloseWeb stays false, and the loop
                // below shows nothing.
                if (argsDictionary.Count == 0)
                {
                    UITipsManager.Instance.ShowMsg("未知错误");
                }

                if (argsDictionary.Count>1)
                {
                   isCloseWeb=true;
                }
                else
                {
                    isCloseWeb=false;
                }

                UITipsManager.Instance.OnSureClickTips =WebShow;

                // Only the first argument value is shown; the return ends the method right after
                // it.
                foreach (var pair in argsDictionary)
                {
                    
                    UITipsManager.Instance.ShowMsg(pair.Value);
                    return;
                }
            }

            if (path == "share")
            {
                _uniWebInfo = new UniWebInfo();
                _uniWebInfo.title = message.args["title"];
                _uniWebInfo.content = message.args["content"];
                _uniWebInfo.image = "http://" + message.args["image"];
                _uniWebInfo.url = "http://" + message.args["url"];

                ShareManager.Instance.SendUniWeb(_uniWebInfo);
            }

            // refurbish: either rebuilds or only reshows the page through OnRefurbishWeb,
            // depending on isRefurbish.
            if(path=="refurbish")
            {
                OnRefurbishWeb();
              
            }
            // user: hides the page and opens another user's info panel for the id argument.
            // Int32.Parse throws on an id that is not numeric.
            if(path=="user")
            {
                webView.Hide(false,UniWebViewTransitionEdge.None);
                var param = message.args["id"];
                Int32 setInt = Int32.Parse(param);
                UserManager.Instance.OpenOhterUserInfoPanel(setInt);
            }

            // dashang: marks the next refresh as a full rebuild, then runs the same flow as the
            // native Dashang button, which hides the page.
            if(path=="dashang")
            {
                isRefurbish=true;
                OnClickDashangHandler();
            }
            // rewardlist: opens the head image panel for the current article kind and its id.
            if(path=="rewardlist")
            {
                if(type==EContentType.Artical)
                {
                    AppManager.Instance.DongtaiData.OpenHeadImagePanel(EContentType.Artical,InformationManager.Instance.ArticleId);
                }
                if(type==EContentType.DavArtical)
                {
                    AppManager.Instance.DongtaiData.OpenHeadImagePanel(EContentType.DavArtical,InformationManager.Instance.VId);

                }
            }
            // loginTips: shows the common not-logged-in message.
            if(path=="loginTips"){
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
                
            }
        }

        public void OnRefurbishWeb()
        {
            // With a pending rebuild, the flag is cleared first, then the page is stopped, hidden,
            // its cache cleaned and rebuilt through OpenURL. Without one, the page is only shown
            // again, unless the comment area is in front.
            if(!_isInit||!_isOpen) return;
            if(isRefurbish)
            {
                isRefurbish=false;
                _webView.Stop();
                _webView.Hide(false,UniWebViewTransitionEdge.None);
                _webView.CleanCache();
                OpenURL();  
            }
            else
            {
                if(!_isShowComment)
                _webView.Show(false,UniWebViewTransitionEdge.None);
            }
        }

        public void WebShow()
        {
            // Confirm callback for tips messages; it acts only while the panel is open.
            if(!_isInit||!_isOpen) return;

            // When isCloseWeb is true, the page stays closed and the panel closes. Otherwise the
            // page reappears unless the comment area is in front.
            if(isCloseWeb)
            {
              CloseWeb(_webView);
              GUIFrontUIManager.Instance.CloseUI(this);
            }
            else
            {
                if(!_isShowComment)
                _webView.Show(false,UniWebViewTransitionEdge.None); 
            }
        }

        public override void OnReturnEvent()
        {
            // Does nothing without a web view. With page history it goes back one page and the
            // panel stays open. Without history the page is closed and the base return runs.
            if(_webView!=null)
            {
                bool backFlag=_webView.CanGoBack();
                if(!backFlag)
                {
                  CloseWeb(_webView);
                  base.OnReturnEvent();
                }
                else
                {
                  _webView.GoBack();
                }
            } 
        }

        //分享按钮点击
        public void SendShareClickHandler()
        {
            // Fetches the article content first, passing 1 for Artical and 2 for DavArtical. The
            // callbacks then send the statistics and the share. No request goes out when
            // InformationManager holds no current item.
            if (type == EContentType.Artical)
            {
                EArticle item = InformationManager.Instance.Article;
                if (item != null)
                {
                    HttpNetworkManager.Instance.SendGetArticleContent(1, item.articleid,ArticleCallBack);
                }
            }
            else if (type == EContentType.DavArtical)
            {
                EVItem item = InformationManager.Instance.VArticle;
                if (item != null)
                {
                    HttpNetworkManager.Instance.SendGetArticleContent(2, item.id, DongtaiArticleCallBack);
                }
            }

        }

        #region 分享
        private void ArticleCallBack()
        {
             // Returns without sharing if the article is null when the callback runs.
             EArticle item = InformationManager.Instance.Article;
             if (item == null) return;
            // A ContentShare statistic is sent only for users with a telephone number. The first
            // open panel in the chain picks the second argument (29, 26, 27 or 30), and when none
            // of the listed panels is open nothing is sent. The third argument is 101.
            if (!string.IsNullOrEmpty(AppManager.Instance.UserData.Telephoneno))
            {
			   if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 29, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);  
			   }
			   else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 26, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);    
			   }
			   else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 27, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);      
			   }
			   else if(UICtrlInfomationIndexPanel.Instance .IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 30, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);     
			   }
            }
            // Titles containing the literal also send an EActivity statistic through the same
            // panel chain, regardless of the telephone number. An empty number is passed along as
            // it is.
            if (item.title.Contains("e片红"))
            {
			   if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 29, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);  
			   }
			   else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 26, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);    
			   }
			   else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 27, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);      
			   }
			   else if(UICtrlInfomationIndexPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 30, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);     
			   }
            }
            // The share is sent after the statistics, for every non-null article.
            ShareManager.Instance.SendArticle(item);
        }
        private void DongtaiArticleCallBack()
        {
            // Same flow as ArticleCallBack for the V item. ContentShare uses 100 as the third
            // argument, the EActivity check looks at content instead of title and uses 101, and
            // every statistic passes InformationManager.ArticleId.
            EVItem item = InformationManager.Instance.VArticle;
            if (item == null) return;
            if (!string.IsNullOrEmpty(AppManager.Instance.UserData.Telephoneno))
            {
                if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 29, 100, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);  
			   }
			   else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 26, 100, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);    
			   }
			   else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 27, 100, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);      
			   }
			   else if(UICtrlInfomationIndexPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, 30, 100, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);     
			   }
            }

            if (item.content.Contains("e片红"))
            {
                if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 29, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);  
			   }
			   else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 26, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);    
			   }
			   else if( UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 27, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);      
			   }
			   else if(UICtrlInfomationIndexPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.EActivity, 30, 101, InformationManager.Instance.ArticleId, AppManager.Instance.UserData.Telephoneno,null);     
			   }
            }
            ShareManager.Instance.SendDongtaiArticle(item);
        }
        #endregion

        private void UpdateCommentItem()
        {
            // Refreshes the comment list for the current article kind and caps the count label:
            // 999 shows as 999, and 1000 or more shows as 999+.
            if(!_isInit||!_isOpen)return;
            if(type==EContentType.Artical)
            {
                _cachedView.commentCtrl.OnUpdateComment(EContentType.Artical,InformationManager.Instance.ArticleId);
                int number=AppManager.Instance.CommentData.GetCommentCount(EContentType.Artical,InformationManager.Instance.ArticleId);
                if(number<1000)
                {
                   _cachedView.commentCount.text=number.ToString();
                }
                else
                {
                     _cachedView.commentCount.text="999+";
                }
            }
            if(type==EContentType.DavArtical)
            {
                _cachedView.commentCtrl.OnUpdateComment(EContentType.DavArtical,InformationManager.Instance.VId);
                int number=AppManager.Instance.CommentData.GetCommentCount(EContentType.DavArtical,InformationManager.Instance.VId);
                if(number<1000)
                {
                   _cachedView.commentCount.text=number.ToString();
                }
                else
                {
                     _cachedView.commentCount.text="999+";
                }
            }
            
            // When the list height plus the hot comment height is under 1050, the scroll view is
            // disabled and its drag-to-refresh object is hidden. For heights 600 and 400 the sum
            // is 1000, so scrolling stays off. Larger sums enable the scroll view; the
            // drag-to-refresh object is not touched in that branch.
            if(_cachedView.commentCtrl.Height+_cachedView.commentCtrl.HotCommentHight<1050)
            {
                _cachedView.commentScrollView.enabled=false;
                _cachedView.commentScrollView.DragToRefresh.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.commentScrollView.enabled=true;
            }

            
        }

        public void UpdateCommentItemPool()
        {
            if(!_isInit||!_isOpen)return;
            // Lets the comment control update its item pool, but only while the panel is open.
            _cachedView.commentCtrl.UpdateItemPool();
        }

        private void UpdateDashangState(EContentType orderType,int orderId)
        {
            if(!_isInit||!_isOpen)return;
            if(type!=orderType&&id!=orderId)return;

          // Reads the state for the page's own type and id. IsDashang uses sprite 打赏, while
          // NotDashang and Gone both use 打赏灰色. Any other state leaves the sprite as it was.
          DashangState  state= AppManager.Instance.CommentData.GetDashangState(type,id);
          if(state==DashangState.NotDashang)
          {
              _cachedView.dashangSprite.spriteName="打赏灰色";
          }
          else if(state==DashangState.IsDashang)
          {
              _cachedView.dashangSprite.spriteName="打赏";
          }
          else if(state==DashangState.Gone)
          {
              _cachedView.dashangSprite.spriteName="打赏灰色";
          }
        }

        private void UpdateArticleOptionState()
        {
            // Guarded only by _isInit, so it also runs while the panel is closed. For a matching
            // type, exactly one of the collect and uncollect buttons ends up active.
            if(!_isInit)return;

            if(type==EContentType.Artical)
            {
                // A collected article shows UnCollectButton and hides CollectButton; an
                // uncollected one does the reverse.
                if (AppManager.Instance.UserData.IsArticleCollected(InformationManager.Instance.ArticleId))
                {
                    _cachedView.CollectButton.gameObject.SetActive(false);
                    _cachedView.UnCollectButton.gameObject.SetActive(true);
                }
                else
                {
                    _cachedView.CollectButton.gameObject.SetActive(true);
                    _cachedView.UnCollectButton.gameObject.SetActive(false);
                }
            }

            if(type==EContentType.DavArtical)
            {
                if (AppManager.Instance.UserData.IsDongtaiCollected(InformationManager.Instance.VId))
                {
                    _cachedView.CollectButton.gameObject.SetActive(false);
                    _cachedView.UnCollectButton.gameObject.SetActive(true);
                }
                else
                {
                    _cachedView.CollectButton.gameObject.SetActive(true);
                    _cachedView.UnCollectButton.gameObject.SetActive(false);
                }
            }
           

        }

        public void SendCollectClickHandler()
        {
            // A generic ContentCollection statistic with -1 in every numeric slot goes out first.
            // Then a panel-specific one is sent from the first open panel in the chain, followed
            // by the collect request.
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection,-1,-1,-1,String.Empty);
            if(type==EContentType.Artical)
            {
                if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 29, 101, InformationManager.Instance.ArticleId, String.Empty);  
			   }
			    else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 26, 101, InformationManager.Instance.ArticleId, String.Empty);    
			   }
			    else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 27, 101, InformationManager.Instance.ArticleId, String.Empty);      
			   }
			    else if(UICtrlInfomationIndexPanel.Instance .IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 30, 101, InformationManager.Instance.ArticleId, String.Empty);     
			   }

                AppManager.Instance.InformationData.SendCollectArticle(InformationManager.Instance.ArticleId);
            }
            if(type==EContentType.DavArtical)
            {
                if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 29, 100, InformationManager.Instance.ArticleId, String.Empty);  
			   }
			    else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 26, 100, InformationManager.Instance.ArticleId, String.Empty);    
			   }
			    else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 27, 100, InformationManager.Instance.ArticleId, String.Empty);      
			   }
			    else if( UICtrlInfomationIndexPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 30, 100, InformationManager.Instance.ArticleId, String.Empty);     
			   }

                AppManager.Instance.VData.SendCollectDav(InformationManager.Instance.VId);
            }
            
        }
        public void SendUnCollectClickHandler()
        {
            // Unlike collecting, no generic statistic is sent first. The panel-specific
            // ContentCollection statistic is followed by the uncollect request for Artical or
            // DavArtical.
            if(type==EContentType.Artical)
            {
                if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 29, 101, InformationManager.Instance.ArticleId, String.Empty);  
			   }
			    else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 26, 101, InformationManager.Instance.ArticleId, String.Empty);    
			   }
			    else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 27, 101, InformationManager.Instance.ArticleId, String.Empty);      
			   }
			    else if(UICtrlInfomationIndexPanel.Instance .IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 30, 101, InformationManager.Instance.ArticleId, String.Empty);     
			   }
            AppManager.Instance.InformationData.SendUnCollectArticle(InformationManager.Instance.ArticleId);
            }
            if(type==EContentType.DavArtical)
            {
                if(UICtrlTopicInformationPanel.Instance.ismainTopic)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 29, 100, InformationManager.Instance.ArticleId, String.Empty);  
			   }
			    else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 26, 100, InformationManager.Instance.ArticleId, String.Empty);    
			   }
			    else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 27, 100, InformationManager.Instance.ArticleId, String.Empty);      
			   }
			    else if(UICtrlInfomationIndexPanel.Instance .IsOpen)
			   {
			     StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentCollection, 30, 100, InformationManager.Instance.ArticleId, String.Empty);     
			   }
            AppManager.Instance.VData.SendUnCollectArticle(InformationManager.Instance.VId);
            }
            
        }

        
        public void OnCommentClickHandler()
        {
            // The generic ContentSay statistic is sent even for users who are not logged in. The
            // panel-specific statistic and the comment panel follow only after login.
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay,-1,-1,-1,String.Empty);

            if (AppManager.Instance.UserData.IsLogin)
            {
                if(type==EContentType.Artical)
                {
				 if(UICtrlTopicInformationPanel.Instance.ismainTopic)
                 {
                   StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 29, 101, InformationManager.Instance.ArticleId, String.Empty);  
                 }
                 else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
                 {
                   StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 26, 101, InformationManager.Instance.ArticleId, String.Empty);    
                 }
			     else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			    {
			      StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 27, 101, InformationManager.Instance.ArticleId, String.Empty);      
			    }
			     else if(UICtrlInfomationIndexPanel.Instance .IsOpen)
			    {
			      StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 30, 101, InformationManager.Instance.ArticleId, String.Empty);     
			    }
                
                CommentManager.Instance.ChangeCommentPanel(EContentType.Artical,InformationManager.Instance.ArticleId);
                }
                // The DavArtical chain also checks UICtrlInvestmentReferencePanel, using 28,
                // before the market analysis panel.
                if(type==EContentType.DavArtical)
                {
					if(UICtrlTopicInformationPanel.Instance.ismainTopic)
                 {
                   StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 29, 100, InformationManager.Instance.ArticleId, String.Empty);  
                 }
                 else if(!UICtrlTopicInformationPanel.Instance.ismainTopic&&UICtrlTopicInformationPanel.Instance.IsOpen)
                 {
                   StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 26, 100, InformationManager.Instance.ArticleId, String.Empty);    
                 }
			     else if(UICtrlInvestmentReferencePanel.Instance.IsOpen)
				{
				  StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 28, 100, InformationManager.Instance.ArticleId, String.Empty);     
				}
			     else if(UICtrlMarketAnalysisPanel.Instance.IsOpen)
			    {
			      StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 27, 100, InformationManager.Instance.ArticleId, String.Empty);      
			    }
			     else if(UICtrlInfomationIndexPanel.Instance .IsOpen)
			    {
			      StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentSay, 30, 100, InformationManager.Instance.ArticleId, String.Empty);     
			    }


                CommentManager.Instance.ChangeCommentPanel(EContentType.DavArtical,InformationManager.Instance.VId);
                }
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
         
        }

        public void OnArticleItem(EDongtaiItem item)
        {
            // Only an item with the page's type and id replaces _data; all others are ignored.
            if (!_isInit || !_isOpen) return;

            if (item.type == type && item.id == id)
            {
                // Stored before OnUpdateArticleLike runs, because that method reads only _data.
                _data = item;
                OnUpdateArticleLike(type, id);
            }
        }

         public void OnUpdateArticleLike(EContentType type, int id)
        {
            // The type and id parameters hide the fields of the same names. The like images change
            // only when _data matches the event's pair, but the like count is refreshed from _data
            // in every case.
            if (!_isInit || !_isOpen) return;

            if (_data == null) return;
            if (_data.type == type && _data.id == id)
            {
                _cachedView.likeImage.gameObject.SetActive(_data.ispoint);
                _cachedView.unLikeImage.gameObject.SetActive(!_data.ispoint);
            }

            _cachedView.likeNum.text = _data.pointNum.ToString();
        }

        public void OnLikeClickHandler()
        {
            // Needs _data from a matching Dongtai item; nothing happens before one arrives.
            if (_data == null) return;

            if (AppManager.Instance.UserData.IsLogin)
            {
                // Logged-in users send the praise request only for a real type and a nonzero id.
                // Guests get the web view hidden and the not-logged-in message.
                if (type!=EContentType.None&&id!=0)
                {
                    AppManager.Instance.CommentData.SendCancelOrPointPraise(type, id, true);
                }
            }
            else
            {
                ShowOrHide(false);
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnTweenPosFinish()
        {
            // Acts only while open. otherInfo is deactivated and reactivated, and comments are
            // repositioned unless the page came through the return path. The web view comes back
            // only when isCanReturn is true, which OnPingLunReturnHandler sets and
            // OnPingLunClickHandler clears.
            if(_isOpen)
            {
                _cachedView.otherInfo.SetActive(false);
                _cachedView.otherInfo.SetActive(true);
                if(!InformationManager.Instance.OpenByReturn)
                {
                    _cachedView.commentCtrl.ResetPosition();
                }
                if(isCanReturn&&_webView!=null)
                {
                   _isShowComment=false;
                   ShowOrHide(true); 
                }
            }
        }

        public void OnPingLunClickHandler()
        {
            // Enters the comment state: the article and the newest comments are fetched again,
            // with OnUpdateIsUnUp as the list callback.
            _cachedView.pinglun.SetActive(true);

            if(type==EContentType.Artical)
            {
                id=InformationManager.Instance.ArticleId;
                AppManager.Instance.InformationData.GetArticleById(InformationManager.Instance.ArticleId);
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Artical, InformationManager.Instance.ArticleId, 10,OnUpdateIsUnUp);
            }
            if(type==EContentType.DavArtical)
            {
                id=InformationManager.Instance.VId;
                AppManager.Instance.VData.GetArticleById(InformationManager.Instance.VId);
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.DavArtical, InformationManager.Instance.VId, 10,OnUpdateIsUnUp);
            }
            // Set right away, and again in OnUpdateIsUnUp once the list callback runs.
            _cachedView.commentCtrl.IsUnUp=true;

            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentDebate,-1,-1,-1,String.Empty);

            // Plays the tween forward, stops OnTweenPosFinish from showing the page, and hides the
            // page now.
            _cachedView.tweenPos.PlayForward();
            isCanReturn=false;
            _isShowComment=true;
            ShowOrHide(false);
            // Records the comment state in the return cache. A new entry with common false is
            // added when the list is null or empty; otherwise the last entry's common is set to
            // false. Open reads this flag the next time it runs.
            if(GUIManager.Instance.returnList==null||GUIManager.Instance.returnList.Count==0)
            {
               GUIManager.Instance.AddReturnCache(type,id,false);  
            }
            else
            {
               EReturnCach back=GUIManager.Instance.returnList[GUIManager.Instance.returnList.Count-1] ;
               back.common=false;
            }   
        }
        public void OnPingLunReturnHandler()
        {
            // Leaves the comment state: allows OnTweenPosFinish to show the page, plays the tween
            // backwards, and records common true in the return cache the same way
            // OnPingLunClickHandler records false.
            isCanReturn=true;
            _cachedView.tweenPos.PlayReverse();
            if(GUIManager.Instance.returnList==null||GUIManager.Instance.returnList.Count==0)
            {
               GUIManager.Instance.AddReturnCache(type,id,true); 
               
            }
            else
            {
               EReturnCach back=GUIManager.Instance.returnList[GUIManager.Instance.returnList.Count-1] ;
               back.common=true;
            }
        }
        public void OnUpdateIsUnUp()
        {
            // Callback for the comment list request. It marks IsUnUp again, but only while the
            // panel is open.
            if(!_isInit||!_isOpen) return ;
            _cachedView.commentCtrl.IsUnUp=true;
        }

        public void OnClickDashangHandler()
        {
            // The web view is hidden first in every branch, including the tips and the
            // not-logged-in message. It stays hidden until ShowOrHide(true) or a direct Show runs
            // again.
            ShowOrHide(false);
            if(AppManager.Instance.UserData.IsLogin)
            {
                // Gone and NotDashang only show a message. IsDashang opens the Dashang panel for
                // the current article kind.
                DashangState state=AppManager.Instance.CommentData.GetDashangState(type,id);
                if(state==DashangState.Gone)
                {
                   UITipsManager.Instance.ShowMsg("已打赏过，不能重复打赏"); 
                }
                else if(state==DashangState.NotDashang)
                {
                    UITipsManager.Instance.ShowMsg("该内容不能被打赏");
                }
                else if(state==DashangState.IsDashang)
                {
                   if(type==EContentType.Artical)
                   {
                      CommentManager.Instance.OpenDashangPanel(EContentType.Artical,InformationManager.Instance.ArticleId); 
                   }
                   if(type==EContentType.DavArtical)
                   {
                      CommentManager.Instance.OpenDashangPanel(EContentType.DavArtical,InformationManager.Instance.VId); 
                   }   
                }
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }  
        }

        public void DashangArticleSuccess()
        {
            // Skipped while the comment area is in front. Otherwise the count label is refreshed
            // with the 999+ cap, so 1200 shows as 999+.
            if(!_isInit||!_isOpen) return;
            if(_isShowComment)
            {
                return;
            }
            int number=0;
            if(type==EContentType.Artical)
            {
                 number=AppManager.Instance.CommentData.GetCommentCount(EContentType.Artical,InformationManager.Instance.ArticleId);
            }
            else if(type==EContentType.DavArtical)
            {
                 number=AppManager.Instance.CommentData.GetCommentCount(EContentType.DavArtical,InformationManager.Instance.VId);
            }
            _cachedView.commentCount.text=number<1000?number.ToString():"999+";
            // Stores the state locally as Gone, so a later OnClickDashangHandler shows the Gone
            // message instead of opening the panel.
            AppManager.Instance.CommentData.UpdateDaShangState(type,id,DashangState.Gone);
            _cachedView.dashangSprite.spriteName="打赏灰色";
        }
       // 登录成功刷新打赏
       public void LoginUpdateDashang()
       {
        // After login, the sprite is reset to grey and the newest comments are requested again
        // with a count argument of 10 for the current article kind. The id is refreshed from
        // InformationManager along the way.
        if(!_isInit||!_isOpen) return;
        _cachedView.dashangSprite.spriteName = "打赏灰色";
         if(type==EContentType.Artical)
            {
                id=InformationManager.Instance.ArticleId;
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Artical, InformationManager.Instance.ArticleId, 10);
                Debug.Log("dashang1");
            }
            if(type==EContentType.DavArtical)
            {
                id=InformationManager.Instance.VId;
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.DavArtical, InformationManager.Instance.VId, 10);
                Debug.Log("dashang2");
            }
       }

        public override void AndroidReturnEvent()
        {
             // Android back follows the swipe rule.
             SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            // Acts only while open. As in OnReceivedKeyCode, an otherInfo x above 360 means back
            // navigation through OnReturnEvent, and anything else leaves the comment state.
            if(!_isOpen||!_isOpen) return;
             if(_cachedView.otherInfo.transform.localPosition.x>360)
                {
                    OnReturnEvent();
                }
                else
                {
                  if(_isOpen)
                  {
                        OnPingLunReturnHandler();   
                  }
                }
        }
       
    }
}
