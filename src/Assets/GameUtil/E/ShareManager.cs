/*
 * Connects the app to the ShareSDK share sheet and to the Android host activity. Starting up sets
 * the singleton, opens ShareSDK, starts push and share on the activity, and schedules push user
 * registration to run later. Each Share/Send method builds a Hashtable of content, image, title,
 * url and type from its argument or from AppManager.Instance.InformationData, then calls
 * ShareSDK.showShareView, with results going to ShareResultHandler. All share calls pass one time
 * gate made from _interval, which they write, and canshare, which Update recomputes. The Open* and
 * push handlers take a string where needed, close the web and article layers through CloseUniWeb,
 * then switch tabs and panels.
 */
using UnityEngine;
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using E;

namespace E
{
	public class ShareManager : MonoBehaviour
	{
		/// <summary>
		/// Realtime of the latest share request. Every share method writes it before checking
		/// canshare, so rejected calls also restart the wait.
		/// </summary>
		private float _interval;
		/// <summary>
		/// Changes only in Update. Two share calls in the same frame therefore see the same value.
		/// </summary>
		private bool canshare;
		
		/// <summary>
		/// Assigned in Start, not Awake, so Instance returns null to any caller that runs before
		/// this component's Start.
		/// </summary>
		private static ShareManager _instance;
		public static ShareManager Instance
		{
			get
			{
				return _instance;
			}
		}
		
		void Start ()
		{
			// Seeding _interval with the start time keeps sharing blocked for roughly the first
			// 0.9 s, because Update will see a small difference.
			_interval = Time.realtimeSinceStartup;
			canshare = true;
			
			_instance = this;
			
			// Sets the GameObject name passed to ShareSDK for callbacks before ShareSDK.open runs.
			ShareSDK.setCallbackObjectName("main");
			ShareSDK.open();
			
			// Both calls reach the Android activity right away, while user registration is left to
			// a JobScheduler job. At that point HttpNetworkManager.Instance.Uid is read when the
			// job runs, not during Start.
			InitUMPush();
			initShare();
			JobScheduler.AddJob(RegisterAndroidUMPush,JobScheduler.EJobIntervalType.ByTime,2000,1);
		}
		
		void Update()
		{
			float time = Time.realtimeSinceStartup;
			// Example: a share at t=10.0 sets _interval=10.0. An Update at 10.5 gives 0.5 < 0.9,
			// so canshare is false. An Update at 10.95 gives 0.95, so it is true again.
			if(time - _interval < 0.9f)
			{
				canshare = false;
			}
			else
			{
				canshare = true;
			}
		}
		
		private const string SHARE_IMAGE_URL = "http://www.share-host.example/images/sharedownload.png";
		/// <summary>
		/// Sends a statistics event, then shares. The text, image and title come from the current
		/// InformationData. Only the link uses article.articleid.
		/// </summary>
		public void SendArticle(EArticle article)
		{
			_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
			// Sits after the gate, so throttled calls send no statistics.
			StatisticsManager.Instance.SendStatiticsData(1, article.articleid, 1);
			
			ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = AppManager.Instance.InformationData.Content;
            content["image"] = AppManager.Instance.InformationData.VImageurl;
            content["title"] = AppManager.Instance.InformationData.Title;
          	content["url"] = "http://www.share-host.example/article.jsp?articleId=" + article.articleid;
			// Every share method in this class sets type to the string "2".
			content["type"] = Convert.ToString(2);
			
			// PlatformType.Unknown is passed rather than a single platform. The result arrives
			// later in ShareResultHandler, not as a return value.
			ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
		}
		
		/// <summary>
		/// The only share method that takes all four fields straight from its argument, with
		/// nothing from InformationData.
		/// </summary>
		public void SendUniWeb(UniWebInfo uniWeb)
		{
			_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
			ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = uniWeb.content;
            content["image"] = uniWeb.image;
            content["title"] = uniWeb.title;
          	content["url"] = uniWeb.url;
			content["type"] = Convert.ToString(2);
			
			ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
		}
		
		/// <summary>
		/// Uses the asker's username as the title and the fixed SHARE_IMAGE_URL as the image.
		/// </summary>
		public void ShareInterlocution(EInterlocutionInfo item)
    	{
    		_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
			ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = item.content;
            content["image"] = SHARE_IMAGE_URL;
            content["title"] = item.username;
          	content["url"] = AppManager.Instance.GameIP + "/hw.html?id=" + item.qid;
			content["type"] = Convert.ToString(2);
			
			ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
    	}
		
		/// <summary>
		/// Chooses a link path by item.type. A type matching none of the six branches leaves url as
		/// string.Empty, and the share still opens.
		/// </summary>
		public void ShareDongtai(EDongtaiItem item)
		
		{
			_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
			// Example: type Comment with id 42 gives ".../gctj?cd=42".
			string url =string.Empty;
			if(item.type == EContentType.Artical)
			{
				url = "http://www.share-host.example/gabitj?ad=" +item.id;
			}else if (item.type == EContentType.DavArtical)
			{
				url = "http://www.share-host.example/gadtj?ad=" +item.id;
			}else if (item.type == EContentType.Dongtai)
			{
				url = "http://www.share-host.example/gdtj?dd=" + item.id;
			}else if (item.type == EContentType.Comment)
			{
				url = "http://www.share-host.example/gctj?cd=" +item.id;
			}else if (item.type == EContentType.Interlocution)
			{
				url = "http://www.share-host.example/gqtj?cd=" + item.id;
			}else if (item.type == EContentType.Answer)
			{
				url = "http://www.share-host.example/gatj?cd=" + item.id;
			}
			
        	ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = AppManager.Instance.InformationData.Content;
            content["image"] = AppManager.Instance.InformationData.VImageurl;
            content["title"] = AppManager.Instance.InformationData.Title;
          	content["url"] = url;
			content["type"] = Convert.ToString(2);
        
			
			// For DavArtical, InformationData.Content is replaced by item.content only when it is
			// null or empty. Otherwise the value set above stays.
			if(item.type == EContentType.DavArtical)
			{
				if(string.IsNullOrEmpty(AppManager.Instance.InformationData.Content))
				{
					content["content"] =item.content;
				}else{
					content["content"] = AppManager.Instance.InformationData.Content;
				}
			}
	        ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
		}
		
		/// <summary>
		/// Same mapping and content rule as ShareDongtai, but it reads contentType from a
		/// BarDongtaiItem.
		/// </summary>
		public void ShareBarDongtai(BarDongtaiItem item)
		{
			_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
			string url =string.Empty;
			if(item.contentType == EContentType.Artical)
			{
				url = "http://www.share-host.example/gabitj?ad=" +item.id;
			}else if (item.contentType == EContentType.DavArtical)
			{
				url = "http://www.share-host.example/gadtj?ad=" +item.id;
			}else if (item.contentType == EContentType.Dongtai)
			{
				url = "http://www.share-host.example/gdtj?dd=" + item.id;
			}else if (item.contentType == EContentType.Comment)
			{
				url = "http://www.share-host.example/gctj?cd=" +item.id;
			}else if (item.contentType == EContentType.Interlocution)
			{
				url = "http://www.share-host.example/gqtj?cd=" + item.id;
			}else if (item.contentType == EContentType.Answer)
			{
				url = "http://www.share-host.example/gatj?cd=" + item.id;
			}
			
        	ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = AppManager.Instance.InformationData.Content;
            content["image"] = AppManager.Instance.InformationData.VImageurl;
            content["title"] = AppManager.Instance.InformationData.Title;
          	content["url"] = url;
			content["type"] = Convert.ToString(2);
        
			
			if(item.contentType == EContentType.DavArtical)
			{
				if(string.IsNullOrEmpty(AppManager.Instance.InformationData.Content))
				{
					content["content"] =item.content;
				}else{
					content["content"] = AppManager.Instance.InformationData.Content;
				}
			}
	        ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
		}
		
		/// <summary>
		/// Shares a detail page by item.id and sends a statistics event with a different first
		/// argument than SendArticle, again only after passing the gate.
		/// </summary>
		public void SendDongtaiArticle(EVItem item)
    	{
			_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
			StatisticsManager.Instance.SendStatiticsData(2, item.id, 1);
			
    		ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = AppManager.Instance.InformationData.Content;
            content["image"] = AppManager.Instance.InformationData.VImageurl;
            content["title"] = AppManager.Instance.InformationData.Title;
          	content["url"] = "http://www.share-host.example/detailofdav.jsp?articleId=" + item.id;
			content["type"] = Convert.ToString(2);
        
	        ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
    	}
    	
    	
    	public void ShareApp()
    	{
			// The invite link is built before the gate, so it is computed even when the share is
			// rejected.
			string url = AppManager.Instance.GameIP+"/invite.html?userid="+AppManager.Instance.UserData.UserId;

    		_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
    		ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            // Fixed promotional text and title, independent of any loaded content.
            content["content"] = "邮币卡收藏品行业，首款实现各邮币卡电子盘信息及时汇总、数据排行榜、预警提醒等功能的手机软件。";
            content["image"] = SHARE_IMAGE_URL;
            content["title"] = "e片红-做e时代的邮币投资人";
        	// Adds uid and phonetype to the invite link. It already has a query string, so
        	// getWebViewUrl joins with '&'.
        	content["url"] = getWebViewUrl(url);
			content["type"] = Convert.ToString(2);
			ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
    	}
    	
    	/// <summary>
    	/// Appends uid=&lt;HttpNetworkManager uid&gt;&amp;phonetype=1 as a query parameter.
    	/// Example: "a/p" gives "a/p?uid=U&amp;phonetype=1", and "a/p?x=1" gives
    	/// "a/p?x=1&amp;uid=U&amp;phonetype=1". Any '?' in url counts, even one inside a fragment.
    	/// </summary>
    	public string getWebViewUrl(string url)
    	{
    		string uid = HttpNetworkManager.Instance.Uid;
    		string str = "uid="+uid+"&phonetype=1";
    		int pos = url.IndexOf("?");
    		if(pos > -1)
    			return url+"&"+str;
    		else
    		    return url+"?"+str;
    	}
		
		public void ShareMarket(string title,string msg,int goodsid)
		
		{
			_interval = Time.realtimeSinceStartup;
			if (!canshare)
			{
				return;
			}
			
        	ShareResultEvent resultEvent = new ShareResultEvent(ShareResultHandler);
			Hashtable content = new Hashtable();
            content["content"] = msg;
            content["image"] = AppManager.Instance.InformationData.VImageurl;
            content["title"] = title;
          	// Example: goodsid 125 gives ".../gi/125.html". The image still comes from
          	// InformationData, not from the goods item.
          	content["url"] = "http://www.share-host.example/gi/"+goodsid+".html";
			content["type"] = Convert.ToString(2);
        
	        ShareSDK.showShareView(PlatformType.Unknown, content, resultEvent);
		}
			
		
		/// <summary>
		/// Callback for every showShareView call in this class. It only logs: success prints
		/// shareInfo as JSON, and failure prints error_code and error_msg.
		/// </summary>
		void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
		{
			// Other ResponseState values fall through both branches and log nothing. The end flag
			// is not read.
			if (state == ResponseState.Success)
			{
				print("share result :");
				print(MiniJSON.jsonEncode(shareInfo));
			}
			else if (state == ResponseState.Fail)
			{
				print ("fail! error code = " + error["error_code"] + 
					"; error msg = " + error["error_msg"]);
			}
		}
		
		/// <summary>
		/// Each Android bridge method takes the current activity from
		/// com.unity3d.player.UnityPlayer and calls a named Java method on it. This only works in
		/// an Android player.
		/// </summary>
		void InitUMPush () {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
   			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
			jo.Call ("openPush");
			jo.Call ("setCustomPushListenerFY");
		}
		
		/// <summary>
		/// Runs from the job scheduled in Start. It registers the uid from HttpNetworkManager with
		/// the tag "fy".
		/// </summary>
		void RegisterAndroidUMPush () {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
   			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
   			jo.Call("addUserId",HttpNetworkManager.Instance.Uid,"fy");
			// The log shows SystemInfo.deviceUniqueIdentifier, not the uid that was registered.
			Debug.Log("调用addUserId======================="+SystemInfo.deviceUniqueIdentifier);
		}
		
		/// <summary>
		/// Called in Start right after InitUMPush, on the same activity object.
		/// </summary>
		void initShare()
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
   			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
			jo.Call ("openShare");
		}
		
		/// <summary>
		/// Public so callers can pass the home button press on to the activity.
		/// </summary>
		public void AndroidHomePress () {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
   			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
			jo.Call ("androidHomeButton");
		}
		
		
		/// <summary>
		/// Takes an article id as text. int.Parse throws on input that is not numeric, so the
		/// article is not opened. CloseUniWeb has already run by then.
		/// </summary>
		public void custompush(string str)
		{
			CloseUniWeb();
    		str = str.Trim();
			// Opens the article but sends no statistics, unlike GetNotificationValue.
			InformationManager.Instance.OpenArticle(int.Parse(str));
		}
		
		
		/// <summary>
		/// Same as custompush, plus a statistics event that parses the value a second time.
		/// </summary>
		public void GetNotificationValue(string value)
		{
			CloseUniWeb();
			value = value.Trim();
			InformationManager.Instance.OpenArticle(int.Parse(value));
			StatisticsManager.Instance.SendStatiticsData(41,int.Parse(value),1);
		}
		public void OpenV(string value)
		{
			CloseUniWeb();
			value=value.Trim();
			InformationManager.Instance.OpenV(int.Parse(value));
			StatisticsManager.Instance.SendStatiticsData(42,int.Parse(value),1);
		}
		/// <summary>
		/// Skips the Trim used by the neighbouring handlers. int.Parse's default style still
		/// accepts surrounding whitespace.
		/// </summary>
		public void OpenTopic(string value)
		{
			CloseUniWeb();
			InformationManager.Instance.OpenTopic(int.Parse(value));
			StatisticsManager.Instance.SendStatiticsData(43,int.Parse(value),1);
		}
		/// <summary>
		/// Sends statistics with id 0, because a URL has no numeric id.
		/// </summary>
		public void OpenUrl(string url)
		{
			CloseUniWeb();
			UniWebViewManager.Instance.OpenUrl(url);
			StatisticsManager.Instance.SendStatiticsData(44,0,1);
		}
		/// <summary>
		/// Switches to the "My" tab first. The panel opens only for a logged-in user, but
		/// statistics are sent either way.
		/// </summary>
		public void OpenReceiveComments()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			UserManager.Instance.OpenGetCommentPanel();
			StatisticsManager.Instance.SendStatiticsData(45,0,1);
		}
		public void OpenReceivePraise()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			{
				UserManager.Instance.OpenLikeMePanel();
				HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
			}
			StatisticsManager.Instance.SendStatiticsData(46,0,1);
		}
		public void OpenMyNews()
		{
			CloseUniWeb();
			UICtrlMarketIndexPanel.Instance.OnClickMyNewsButton();
			StatisticsManager.Instance.SendStatiticsData(47,0,1);
			
		}
		/// <summary>
		/// Expects two numbers joined by '_'. Example: "3_125" requests capital data for (3, 125),
		/// opens goods panel 125 and logs 125. With fewer than two parts, array[1] throws.
		/// </summary>
		public void OpenSingleCollectionHomepage(string value)
		{
			CloseUniWeb();
			string[] array = value.Split('_');
			HttpNetworkManager.Instance.SendGetMarketMentCapital (int.Parse(array[0]), int.Parse(array[1]));
			MarketManager.Instance.OpenGoodsPanel(int.Parse(array[1]));
			StatisticsManager.Instance.SendStatiticsData(48,int.Parse(array[1]),1);
		}
		public void OpenMyFanList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			
			if(AppManager.Instance.UserData.IsLogin)
			UserManager.Instance.OpenUserFansPanel(AppManager.Instance.UserData.UserId);
			// Runs outside the login check, so it also sends the current UserId when nobody is
			// logged in.
			StatisticsManager.Instance.SendStatiticsData(49, AppManager.Instance.UserData.UserId,1);
		}
		public void OpenMyQuestions(string value)
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			{
				UserManager.Instance.Asktype = AskType.MyAsk;
				UserManager.Instance.OpenMyAskPanel();
			}
		}
		/// <summary>
		/// Opens the Q&amp;A view for the parsed question id. A value that fails to parse becomes 0
		/// instead of throwing. Its body matches OpenMyAnswers.
		/// </summary>
		public void OpenMyAnswersAsk(string value)
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			{
				int questionId = 0;
				try
				{
					questionId = int.Parse(value);
				}
				catch
				{
					questionId=0;
				}
				// The return cache entry is added before the view opens, with the same question
				// id.
				GUIManager.Instance.AddReturnCache(EContentType.Answer, questionId, true);
				MarketManager.Instance.OpenInterlocution(0,questionId);
			}
		}
		public void OpenMyAnswers(string value)
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			{
				int questionId = 0;
				try
				{
					questionId = int.Parse(value);
				}
				catch
				{
					questionId=0;
				}
				GUIManager.Instance.AddReturnCache(EContentType.Answer, questionId, true);
				MarketManager.Instance.OpenInterlocution(0,questionId);
			}
		}
		public void OpenMyRedCron()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			UserManager.Instance.OpenMyCoinPanel();
		}
		public void OpenMyPanel()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
		}
		/// <summary>
		/// Parses "type_id". Example: "2_77" passes (EContentType)2 and 77 to OnLinkClick after
		/// switching to the message tab.
		/// </summary>
		public void OpenDongtai(string str)
		{
			CloseUniWeb();
			string[] array = str.Split('_');
    		UICtrlMainTag.Instance.OnMessageClickHandler();
    		DongtaiManager.Instance.OnLinkClick((EContentType)int.Parse(array[0]),int.Parse(array[1]));
		}
		public void OpenNewDongTai()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMessageClickHandler();
		}
		public void OpenGuanzhuDongTai()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMessageClickHandler();
			UICtrlDongtaiIndexPanel.Instance.OnGuanzhuDongtaiClickHandler();
		}
		public void OpenQuestionsDongtai()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMessageClickHandler();
			UICtrlDongtaiIndexPanel.Instance.OnInterlocutionClickHandler();
		}
		public void OpenHotDynamics()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMessageClickHandler();
			UICtrlDongtaiIndexPanel.Instance.OnHotClickHandler();
		}
		public void OpenTopicList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnZixunClickHandler();
			UICtrlSpecialTopicPanel.Instance.ClickNowTopicButton();
		}
		public void OpenNewArticleList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnZixunClickHandler();
			UICtrlSpecialTopicPanel.Instance.ClickLatestAnnouncement();
		}
		public void OpenAnalyzeList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnZixunClickHandler();
			UICtrlSpecialTopicPanel.Instance.ClickTapeAnalysisButton();
		}
		/// <summary>
		/// Opens the reference panel through GUIFrontUIManager without switching the main tab
		/// first.
		/// </summary>
		public void OpenReferenceList()
		{
			CloseUniWeb();
			GUIFrontUIManager.Instance.OpenUI<UICtrlInvestmentReferencePanel>();
		}
		public void OpenDzpList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnHangqingClickHandler();
			UICtrlMarketIndexPanel.Instance.OnQuotationClickHandler();
		}
		public void OpenRankList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnHangqingClickHandler();
			UICtrlMarketIndexPanel.Instance.OnRankClickHandler();
		}
		public void OpenLiveTelecast()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnHangqingClickHandler();
			UICtrlMarketIndexPanel.Instance.OnZhiBoClickHandler();
		}
		public void OpenNewGoodsList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnHangqingClickHandler();
			UICtrlMarketIndexPanel.Instance.OnNewGoodsClickHandler();
		}
		public void OpenDepositList()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnHangqingClickHandler();
			UICtrlMarketIndexPanel.Instance.OnDepositClickHandler();
		}
		public void OpenCreateAccount()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnHangqingClickHandler();
			UICtrlMarketIndexPanel.Instance.OnNewAccountClickHandler();
		}
		public void OpenSelfOption()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnSelfOptionClickHandler();
		}
		public void OpenAitMePanel()
		{
			CloseUniWeb();
			UICtrlMainTag.Instance.OnMyClickHandler();
			if(AppManager.Instance.UserData.IsLogin)
			{
				UserManager.Instance.OpenGetRelatedTomePanel();
				HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
			}
		}
		/// <summary>
		/// Opens a custom topic panel from AppManager.Instance.TopicData by the parsed id.
		/// </summary>
		public void OpenCustumsPanel(string id)
		{
			this.CloseUniWeb();
			AppManager.Instance.TopicData.OpenCustomTopicPanel(int.Parse(id));
		}
		public void OpenDashangMePanel()
		{
			CloseUniWeb();
			UserManager.Instance.DashangType =DashangType.DashangMe;
			UserManager.Instance.OpenDashangMePanel();
		}
		public void OpenPersonalHomePage(string id)
		{
			this.CloseUniWeb();
			UserManager.Instance.OpenOhterUserInfoPanel(int.Parse(id));
		}
		public void OpenBarHome(string id)
		{
			this.CloseUniWeb();
			UICtrlVelleNoPostBarManager.Instance.OnClickItemBar(int.Parse(id));
		}
		
		
		
		/// <summary>
		/// Called at the start of every navigation handler. It closes the app's web view and the
		/// article and UniWebView front UIs, so the target panel opens without those layers.
		/// </summary>
		public void CloseUniWeb()
		{
			AppManager.Instance.CloseWeb();
			GUIFrontUIManager.Instance.CloseUI<UICtrlInformationArticle>();
			GUIFrontUIManager.Instance.CloseUI<UICtrlUniWebView>();
		}
	}
}
