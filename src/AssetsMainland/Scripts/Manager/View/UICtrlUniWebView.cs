/*
 * Embeds a web page in a UI panel: opening the panel puts a fresh UniWebView component on the
 * panel's object, loads the URL held by UniWebViewManager and shows it, and closing stops, hides
 * and clears it. The page drives the panel by sending messages whose path picks an action, such as
 * going back, closing, setting the title, showing a tip, sharing, reloading, posting a comment or
 * asking for login. The back key, a left swipe and the "return" message all step back in web
 * history and close the panel once no history is left. isRefurbish and isCloseWeb carry a decision
 * from a message to a later callback.
 */
using UnityEngine;

namespace E
{
	[UICtrlBaseAttribute]
	public class UICtrlUniWebView:UICtrlViewRelateBase<UIViewUniWebView>
	{
		UniWebView _webView;
		/// <summary>
		/// Computed once, when the controller is built; for example, a 1280 px tall screen gives
		/// 1280 * 0.0984375 = 126 px.
		/// </summary>
		private int topInset = (int)(Screen.height * 0.0984375f);
		/// <summary>
		/// Set by the "loginTips" message and read by OnRefurbishWeb to choose between a full
		/// reload and just showing the page again.
		/// </summary>
		bool isRefurbish = false;
        private UniWebInfo _uniWebInfo;
        /// <summary>
        /// Set by the "tips" message from its argument count and read by WebShow when the tip is
        /// confirmed.
        /// </summary>
        private bool isCloseWeb = false;

		public override void Awake ()
		{
			base.Awake ();
			AddListener("OnRefurbishWeb",OnRefurbishWeb);
            SetAnimInfoHomePageChildPageNew();
		}

		public override bool Init()
		{
			if (!base.Init())
				return false;
			_cachedView.UICtrl = this;
			return true;
		}

		public override bool Open(object value,bool ignoreAnim)
		{
			if (!base.Open(value,ignoreAnim))
				return false;
            // The page is loaded only after the base open has succeeded.
            OpenURL();
            return true;
		}

		public override bool Close(bool ignoreAnim)
		{
            if (!base.Close(ignoreAnim))
                return false;
            if (_webView != null)
            {
                CloseWeb(_webView);
            }
			return true;
		}

		void OpenURL()
		{
            _cachedView.TitleLabel.text = string.Empty;
			// An existing component is destroyed at once and replaced, so each open starts from a
			// new web view; the insets handler is detached before the old one goes.
			_webView = _uiTrans.gameObject.GetComponent<UniWebView>();
            if (_webView != null)
            {
                _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
                GameObject.DestroyImmediate(_webView);
                _webView = null;
				_webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
            else
            {
				_webView = _uiTrans.gameObject.AddComponent<UniWebView>();
            }
			// The current view is also published on AppManager.
			AppManager.Instance.WebView = _webView;
			_webView.backButtonEnable = true;
			_webView.OnReceivedKeyCode += OnReceivedKeyCode;
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.SetSpinnerLabelText("加载中...");
			_webView.url = UniWebViewManager.Instance.Url;
			_webView.Load();
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
		}

		void CloseWeb(UniWebView webView)
		{
			webView.Stop();
			webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
            webView.CleanCache();
		}

		UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
		{
			// Both branches return the same insets, so only a top margin of topInset is applied in
			// either orientation.
			if (orientation == UniWebViewOrientation.Portrait)
			{
				return new UniWebViewEdgeInsets(topInset, 0, 0, 0);
			}
			else
			{
				return new UniWebViewEdgeInsets(topInset, 0, 0, 0);
			}
		}

		/// <summary>
		/// The key code is not read. With no history, any key closes the panel; otherwise the view
		/// goes back only if Escape went down this frame.
		/// </summary>
		void OnReceivedKeyCode(UniWebView webView, int keyCode) 
		{
			if(_webView!=null)
			{
				bool canGoBack=_webView.CanGoBack ();
				if(!canGoBack)
				{
					CloseWeb(_webView);
					GUIFrontUIManager.Instance.CloseUI(this,false);
					return;
				}
				if (Input.GetKeyDown(KeyCode.Escape))   
				{  
					_webView.GoBack();
				}
			}
		}

		public void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
		{
			// Messages are dropped unless the panel is both initialised and open.
			if (!_isInit||!_isOpen)
				return;
			string msgName = message.path;
			switch (msgName)
			{
			case "return":
				CloseWebHandler();
				break;
			case "closeWeb":
				OnCloseWeb();
			    break;
			case "returnUserInfo":
				CloseWebHandler();
				UserManager.Instance.ReturnUserInfoPanel();
				break;
			case "title":
				try{
                    _cachedView.TitleLabel.text = message.args["name"];
				}catch{
                    _cachedView.TitleLabel.text = "e片红";
				}
				break;
			case "tips":
				// The page stays hidden until the tip is confirmed. With no arguments, only a
				// generic error shows and WebShow is never hooked up. With two or more arguments,
				// confirming closes the panel; with exactly one, it shows the page again.
				webView.Stop();
				webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
				if (message.args.Count == 0)
				{
					UITipsManager.Instance.ShowMsg("未知错误");
					break;
				}
                if (message.args.Count > 1)
                {
                    isCloseWeb = true;
                }
                else
                {
                    isCloseWeb = false;
                }
                UITipsManager.Instance.OnSureClickTips = WebShow;
				try{
					UITipsManager.Instance.ShowMsg(message.args["tip"]);
				}catch{
					UITipsManager.Instance.ShowMsg("操作成功");
				}
			    break;
			case "share":
                _uniWebInfo = new UniWebInfo();
				_uniWebInfo.title = message.args["title"];
				_uniWebInfo.content = message.args["content"];
				_uniWebInfo.image = "http://"+message.args["image"];
                _uniWebInfo.url = "http://" + message.args["url"];
                ShareManager.Instance.SendUniWeb(_uniWebInfo);
			    break;
			case "refurbish":
				webView.Stop();
				webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
                webView.CleanCache();
				// Clearing the cache and then calling OpenURL rebuilds the whole web view from
				// scratch.
				OpenURL();
			    break;
			case "sendcomment":
				// If reading the comment throws, the case ends silently. An empty comment shows a
				// tip, and a sent comment closes the panel through OnCloseWeb.
				try{
					string comment = message.args["comment"];
					if (!string.IsNullOrEmpty(comment))
					{
						CommentManager.Instance.SendComment(comment,OnCloseWeb);
					}else{
						UITipsManager.Instance.ShowMsg("内容不能为空");
					}
				}catch{
					break;
				}		
			    break;
			case "loginTips":
				isRefurbish = true;
				UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
				break;

			default :
				break;

			}
		}

		public void OnCloseWeb()
		{
			if (!_isInit||!_isOpen)
				return;
			CloseWeb(_webView);
			GUIFrontUIManager.Instance.CloseUI(this,false);
		}
        public void WebShow()
        {
            if (!_isInit||!_isOpen)
                return;
            if (isCloseWeb)
            {
                CloseWeb(_webView);
                GUIFrontUIManager.Instance.CloseUI(this, false);
            }
            else
            {
                _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
            }
        }

		public void CloseWebHandler()
		{
            // With no web view, the panel closes at once, after refreshing user info if it was
            // opened from the user panel.
            if (_webView == null)
            {
                if (UserManager.Instance.openByUserPanel)
                {
                    AppManager.Instance.UserData.SendGetUserInfo();
                    UserManager.Instance.openByUserPanel = false;
                }
                GUIFrontUIManager.Instance.CloseUI(this, false);
                return;
            }
			if(_webView!=null)
			{
				// At the first page, it closes and refreshes user info; otherwise it goes one step
				// back.
				bool canGoBack=_webView.CanGoBack ();
				if(!canGoBack)
				{
					CloseWeb(_webView);
					GUIFrontUIManager.Instance.CloseUI(this,false);
					if(UserManager.Instance.openByUserPanel)
					{
						AppManager.Instance.UserData.SendGetUserInfo();
						UserManager.Instance.openByUserPanel = false;
					}
					return;
				}
				_webView.GoBack();
			}
		}

		public void ShowOrHide(bool flag)
		{
			// _webView must already exist, since there is no null check here.
			if (flag) {
				_webView.Show (false, UniWebViewTransitionEdge.None, 0.4f, null);
			} else {
				_webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
			}
		}

		public void OnRefurbishWeb()
		{
			if (!_isInit||!_isOpen)
				return;
			// A pending login reload rebuilds the page once and clears the flag; otherwise the
			// hidden page is simply shown again.
			if (isRefurbish) {
				isRefurbish = false;
				_webView.Stop ();
				_webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
                _webView.CleanCache();
				OpenURL ();
			} else {
				_webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
			}
		}

        public override void SwipeLeftEvent()
        {
            CloseWebHandler();
        }
	}
}
