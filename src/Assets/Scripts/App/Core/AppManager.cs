/*
 * Root component of the app; Instance is set only in Awake. Awake picks the server address, builds
 * the data modules and adds the network, image, scheduler, share, gesture and GUI components to
 * this same GameObject. Start runs after Awake, sends three startup requests and schedules the
 * repeating heartbeat. Update turns the Escape key into back handling, and ResourceManager uses
 * this object as its coroutine host.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 应用入口: 启动场景里唯一的对象上挂着它。
    /// Awake创建数据模块并读入本地缓存,再挂上网络、图片、分享、手势和界面管理;
    /// Start向服务器请求初始配置、自动登录和开机广告,之后定时发送心跳
    /// </summary>
    public class AppManager : MonoBehaviour
    {
        /// <summary>
        /// 服务器地址的环境变量,没有设置时用DefaultGameIP
        /// </summary>
        private const string ServerEnvironmentKey = "E_SERVER";

        /// <summary>
        /// Fallback used when the environment variable is unset or empty.
        /// </summary>
        private const string DefaultGameIP = "http://127.0.0.1:8085";

        /// <summary>
        /// 行情首页打开时,指数行情的刷新间隔(秒)
        /// </summary>
        private const float MarketIndexRefreshInterval = 3f;

        private static AppManager _instance;

        /// <summary>
        /// This getter never creates an instance, so it returns null until Awake has run.
        /// </summary>
        public static AppManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 服务器地址,请求为 GameIP + "/" + action
        /// </summary>
        public string GameIP = DefaultGameIP;

        /// <summary>
        /// 客户端版本号
        /// </summary>
        public string ProjectID = "1.0.0";

        public UserData UserData;
        public MarketData MarketData;
        public DongtaiData DongtaiData;
        public CommentData CommentData;
        public InformationData InformationData;
        public OtherUserData OtherUserData;
        public ProfitData ProfitData;
        public SearchData SearchData;
        public TopicData TopicData;
        public VData VData;
        public BarPostsData BarPosysData;

        /// <summary>
        /// 服务器下发的首页、底部标签等图片地址,空字符串时显示默认图
        /// </summary>
        public UpdateImageInfo UpdateImage;

        /// <summary>
        /// 当前打开的网页
        /// </summary>
        public UniWebView WebView;

        /// <summary>
        /// 左右滑动手势,事件发给主界面
        /// </summary>
        public SwipeRecognizer SwipeRecognizer;

        /// <summary>
        /// 行情总览打开时允许定时刷新所有交易所行情
        /// </summary>
        public bool AllDzpCanRefresh;

        /// <summary>
        /// 下一次话题列表返回时刷新首页的话题
        /// </summary>
        public bool RefreshIndexTopic = true;

        private void Awake()
        {
            _instance = this;
            gameObject.name = "main";

            string server = Environment.GetEnvironmentVariable(ServerEnvironmentKey);
            if (!string.IsNullOrEmpty(server))
            {
                // Trailing slashes are trimmed so GameIP + "/" + action has a single separator; a
                // value ending in two slashes loses both.
                GameIP = server.TrimEnd('/');
            }

            // The data modules are built before the components are added. AddComponent runs each
            // component's Awake at once on an active object, so the modules already exist when
            // those Awake methods run.
            CreateData();

            gameObject.AddComponent<HttpNetworkManager>();
            gameObject.AddComponent<AsyncImageDownload>();
            gameObject.AddComponent<JobScheduler>();
            gameObject.AddComponent<ShareManager>();
            SwipeRecognizer = gameObject.AddComponent<SwipeRecognizer>();
            gameObject.AddComponent<GestureManager>();
            gameObject.AddComponent<GUIManager>();
        }

        private void Start()
        {
            // The network component was added in Awake, so it exists here. OnInitLogin is passed
            // as the login callback.
            HttpNetworkManager.Instance.SendGetInitConfigRequest();
            HttpNetworkManager.Instance.SendInitLoginRequest(OnInitLogin);
            HttpNetworkManager.Instance.SendFullGuanggaoRequest();

            // Milliseconds become seconds; for example, 30000 becomes 30. The first beat comes
            // after one interval, not at once. InvokeRepeating finds SendHeartBeat by name, so
            // that method's name must match the string.
            float heartBeatInterval = NetworkConst.PingIntervalMillisecond / 1000f;
            InvokeRepeating("SendHeartBeat", heartBeatInterval, heartBeatInterval);
        }

        private void Update()
        {
            // In Unity the Android back button reports as KeyCode.Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnAndroidReturn();
            }
        }

        /// <summary>
        /// 创建数据模块并读入本地缓存的数据
        /// </summary>
        private void CreateData()
        {
            UserData = new UserData();
            MarketData = new MarketData();
            DongtaiData = new DongtaiData();
            CommentData = new CommentData();
            InformationData = new InformationData();
            OtherUserData = new OtherUserData();
            ProfitData = new ProfitData();
            SearchData = new SearchData();
            TopicData = new TopicData();
            VData = new VData();
            BarPosysData = new BarPostsData();

            UpdateImage = new UpdateImageInfo();
            // Reflection sets every public instance string field to empty, so unset addresses read
            // as "" instead of null. Fields of other types are left alone.
            foreach (FieldInfo field in typeof(UpdateImageInfo).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(UpdateImage, string.Empty);
                }
            }

            // The InitData calls run only after all modules exist. DongtaiData gets two init
            // calls, while CommentData, OtherUserData, ProfitData, SearchData and BarPosysData get
            // none.
            UserData.InitData();
            MarketData.InitData();
            DongtaiData.InitDongtaiData();
            DongtaiData.InitTopDongtaiData();
            InformationData.InitData();
            TopicData.InitData();
            VData.InitData();
        }

        /// <summary>
        /// 记住的用户自动登录后,主界面和已登录的首次加载一样跳到自选
        /// </summary>
        private void OnInitLogin()
        {
            // The callback checks IsLogin itself, so only a logged-in user reaches OnUserLogin.
            if (UserData.IsLogin)
            {
                UICtrlMainTag.Instance.OnUserLogin();
            }
        }

        private void SendHeartBeat()
        {
            HttpNetworkManager.Instance.SendHeartBeatPackage();
        }

        /// <summary>
        /// 安卓返回键: 交给最上面的前台界面,没有时通知当前的主界面
        /// </summary>
        private void OnAndroidReturn()
        {
            // The topmost front UI takes the event first; the broadcast goes out only when TopCtrl
            // is null.
            UICtrlBase top = GUIFrontUIManager.Instance.TopCtrl;
            if (top != null)
            {
                top.AndroidReturnEvent();
            }
            else
            {
                Messenger.Broadcast(CommandEnum.AndroidReturnEvent);
            }
        }

        /// <summary>
        /// 行情首页打开时每帧调用,定时刷新指数行情
        /// </summary>
        public void UICtrlMarketIndexPanelUpdate()
        {
            // Worked case: with the last index message at 10.0 s and now 13.5 s, the difference is
            // 3.5 > 3, so all markets are requested. At 12.9 s nothing is sent.
            if (Time.realtimeSinceStartup - MarketData.GetMsgTime(EMessage.MarketKeyIndex) > MarketIndexRefreshInterval)
            {
                MarketData.GetAllDzpMarketInfo();
            }
        }

        /// <summary>
        /// 关闭当前网页
        /// </summary>
        public void CloseWeb()
        {
            // Returns at once when no web view is set. Otherwise it stops, hides and clears the
            // cache in that order, and the reference itself is kept.
            if (WebView == null)
            {
                return;
            }
            WebView.Stop();
            WebView.Hide();
            WebView.CleanCache();
        }

        /// <summary>
        /// 问答详情延迟刷新提问的位置(UICtrlInterlocutionArticle用Invoke调用)
        /// </summary>
        private void UpdateAskPosition()
        {
            UICtrlInterlocutionArticle.Instance.UpdateAskPosition();
        }
    }
}
