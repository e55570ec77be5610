/*
 * Coordinates the information section: it stores which article or V item is being shown, sets the
 * shared article panel's title, and relays swipe and Android back gestures to a current sub-panel.
 * Each Open* method records a return-cache entry, sets the id and comment type, then closes and
 * reopens UICtrlInformationArticle; each Return* method adds no cache entry and reopens the panel
 * with OpenByReturn true and ShowOrHide(true). The Article and VArticle properties look the stored
 * ids up in InformationData and VData on every read. VData also retitles the panel through
 * ChangeTitle.
 */
using System.Collections.Generic;
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class InformationManager : UICtrlViewRelateBase<UIViewInformationManager>
    {
        private static InformationManager _instance;
        /// <summary>
        /// Resolved lazily through GUIManager.GetUI and cached; it stays null until GUIManager can
        /// supply the controller.
        /// </summary>
        public static InformationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<InformationManager>() as InformationManager;
                }
                return _instance;
            }
        }

        /// <summary>
        /// Target of the forwarded gestures; while it is null the gesture handlers do nothing.
        /// </summary>
        public UICtrlBase _curOpenPanel;
        int _articleid = 0;
        int _vId = 0;
        EInformationPanel _curPanel;
        List<Color> _colorsList = new List<Color>();

        /// <summary>
        /// Every method that sets _articleid sets this to Artical; OpenV and ReturnV set it to
        /// DavArtical alongside _vId.
        /// </summary>
        EContentType _commentType = EContentType.Artical;

        public List<Color> ColorsList
        {
            get
            {
                return _colorsList;
            }
        }

        public bool OpenByReturn
        {
            get;
            set;
        }

        public int ArticleId
        {
            get
            {
                return _articleid;
            }
        }

        public EArticle Article
        {
            get
            {
                // Not cached here: each read calls InformationData.GetArticleById again with the
                // stored id.
                return AppManager.Instance.InformationData.GetArticleById(_articleid);
            }
        }


        public EVItem VArticle
        {
            get
            {
                // Each read goes through VData.GetArticleById, which retitles the panel on a hit
                // and sends a fetch and yields null on a miss.
                return AppManager.Instance.VData.GetArticleById(_vId);
            }
        }

        public int VId
        {
            get
            {
                return _vId;
            }
        }

        public EContentType CommentType
        {
            get
            {
                return _commentType;
            }
        }

        /// <summary>
        /// 当前资讯列表的交易所标签和类型
        /// </summary>
        public int CurMainTag { get; set; }

        public EInformationType CurType { get; set; }

        public EInformationPanel CurPanel
        {
            get
            {
                return _curPanel;
            }
        }
        public override void Awake()
        {
            base.Awake();

        }

        public override bool Init()
        {
            if (!base.Init())
                return false;

            // Links the view back to this controller; the base Init must succeed first.
            _cachedView.uictrl = this;

            // Channels are divided by 255 to map 0–255 values into Color's 0–1 range, for example
            // 236 / 255f ≈ 0.925.
            _colorsList.Add(new Color(236 / 255f, 198 / 255f, 198 / 255f));
            _colorsList.Add(new Color(239 / 255f, 190 / 255f, 190 / 255f));
            _colorsList.Add(new Color(248 / 255f, 207 / 255f, 207 / 255f));

            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;

            // Event names and handlers are crossed: "SwipeRightEvent" runs SwipeLeftEvent and
            // "SwipeLeftEvent" runs SwipeRightEvent. Close removes the same pairs, so both places
            // must change together.
            AddListener("SwipeRightEvent", SwipeLeftEvent);
            AddListener("AndroidReturnEvent", AndroidReturnEvent);
            AddListener("SwipeLeftEvent", SwipeRightEvent);
            // Opening the section also asks MarketData for activity data and opens the special
            // topic panel.
            AppManager.Instance.MarketData.SendGetActivity();
            GUIManager.Instance.OpenUI<UICtrlSpecialTopicPanel>();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;

            RemoveListener("SwipeRightEvent", SwipeLeftEvent);
            RemoveListener("AndroidReturnEvent", AndroidReturnEvent);
            RemoveListener("SwipeLeftEvent", SwipeRightEvent);
            
            return true;
        }






        public void OpenArticle(int article)
        {
            OpenByReturn = false;
            // Only the Open methods add a return-cache entry, keyed by content type and id; the
            // Return methods add none.
            GUIManager.Instance.AddReturnCache(EContentType.Artical, article);
            _commentType = EContentType.Artical;
            _articleid = article;
            UICtrlInformationArticle.Instance.Title = "最新公告";
            // Closing before opening makes the panel reopen for the new id even when it is already
            // shown.
            GUIFrontUIManager.Instance.CloseUI<UICtrlInformationArticle>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
        }

        public void ReturnArticle(int article)
        {
            OpenByReturn = true;
            _commentType = EContentType.Artical;
            _articleid = article;
            UICtrlInformationArticle.Instance.Title = "最新公告";
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
            UICtrlInformationArticle.Instance.ShowOrHide(true);
        }

        public void OpenTopic(int article)
        {
            OpenByReturn = false;
            GUIManager.Instance.AddReturnCache(EContentType.Artical, article);
            _commentType = EContentType.Artical;
            _articleid = article;
            // The custom topic title held by TopicData is used when set; otherwise a fixed title.
            if (string.IsNullOrEmpty(AppManager.Instance.TopicData.Title))
            {
                UICtrlInformationArticle.Instance.Title = "今日话题";
            }
            else
            {
                UICtrlInformationArticle.Instance.Title = AppManager.Instance.TopicData.Title;
            }
            GUIFrontUIManager.Instance.CloseUI<UICtrlInformationArticle>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
            // The broadcast follows the Title assignment so listeners of "ChangeTitle" read the
            // new value.
            Messenger.Broadcast("ChangeTitle");
        }

        public void ReturnTopic(int article)
        {
            // Unlike the other Return methods, this leaves _articleid and _commentType as the last
            // call set them.
            OpenByReturn = true;
            if (string.IsNullOrEmpty(AppManager.Instance.TopicData.Title))
            {
                UICtrlInformationArticle.Instance.Title = "今日话题";
            }
            else
            {
                UICtrlInformationArticle.Instance.Title = AppManager.Instance.TopicData.Title;
            }
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
            UICtrlInformationArticle.Instance.ShowOrHide(true);
            Messenger.Broadcast("ChangeTitle");
        }



        public void OpenV(int vid)
        {
            GUIManager.Instance.AddReturnCache(EContentType.DavArtical, vid);
            _commentType = EContentType.DavArtical;
            _vId = vid;
            OpenByReturn = false;
            // V items start with an empty title; ChangeTitle may fill it once VData finds or
            // receives the item.
            UICtrlInformationArticle.Instance.Title = string.Empty;
            GUIFrontUIManager.Instance.CloseUI<UICtrlInformationArticle>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
        }

        public void ReturnV(int vid)
        {
            _commentType = EContentType.DavArtical;
            _vId = vid;
            OpenByReturn = true;
            UICtrlInformationArticle.Instance.Title = string.Empty;
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
            UICtrlInformationArticle.Instance.ShowOrHide(true);
        }


        public void OpenReference(int id)
        {
            // The return cache records Reference, but the article is read as an ordinary Artical
            // through _articleid.
            GUIManager.Instance.AddReturnCache(EContentType.Reference, id);
            _commentType = EContentType.Artical;
            _articleid = id;
            OpenByReturn = false;
            UICtrlInformationArticle.Instance.Title = "投资干货";
            GUIFrontUIManager.Instance.CloseUI<UICtrlInformationArticle>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
        }

        public void ReturnReference(int id)
        {
            _commentType = EContentType.Artical;
            _articleid = id;
            OpenByReturn = true;
            UICtrlInformationArticle.Instance.Title = "投资干货";
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
            UICtrlInformationArticle.Instance.ShowOrHide(true);
        }

        public void OpenDataColotection(int vid)
        {
            // Same pattern: the return cache records DataColotection while _commentType stays
            // Artical.
            GUIManager.Instance.AddReturnCache(EContentType.DataColotection, vid);
            _commentType = EContentType.Artical;
            _articleid = vid;
            OpenByReturn = false;
            UICtrlInformationArticle.Instance.Title = "数据精选";
            GUIFrontUIManager.Instance.CloseUI<UICtrlInformationArticle>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
        }

        public void ReturnDataColotection(int vid)
        {
            _commentType = EContentType.Artical;
            _articleid = vid;
            OpenByReturn = true;
            UICtrlInformationArticle.Instance.Title = "数据精选";
            GUIFrontUIManager.Instance.OpenUI<UICtrlInformationArticle>();
            UICtrlInformationArticle.Instance.ShowOrHide(true);
        }

        public void ChangeArticleTitle(string title)
        {
            // Acts only while the panel still carries the notice title set by OpenArticle or
            // ReturnArticle; any other title is kept. One specific incoming value is swapped for
            // the topic title before it is set.
            if (UICtrlInformationArticle.Instance.Title != "最新公告")
            {
                return;
            }
            if (title == "话题")
            {
                title = "今日话题";
            }
            UICtrlInformationArticle.Instance.Title = title;
            Messenger.Broadcast("ChangeTitle");
        }

        public void ChangeTitle(int openType)
        {
            // openType 5 selects one fixed title; every other value selects the second.
            if (openType == 5)
            {
                UICtrlInformationArticle.Instance.Title = "动态";
            }
            else
            {
                UICtrlInformationArticle.Instance.Title = "大盘分析";
            }
            Messenger.Broadcast("ChangeTitle");
        }

        void CloseSubPanel(EInformationPanel panel)
        {
            // Only the Notice and V panels are handled; any other value closes nothing.
            switch (panel)
            {
                case EInformationPanel.Notice:
                    GUIManager.Instance.CloseUI<UICtrlInfomationIndexPanel>();
                    break;
                case EInformationPanel.V:
                    GUIManager.Instance.CloseUI<UICtrlVIndexPanel>();
                    break;
            }
        }

        public void CloseSpecialPanel()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlTopicInformationPanel>();
            GUIFrontUIManager.Instance.CloseUI<UICtrlInfomationIndexPanel>();
            GUIFrontUIManager.Instance.CloseUI<UICtrlMarketAnalysisPanel>();
            GUIFrontUIManager.Instance.CloseUI<UICtrlDataCollectionPanel>();
        }



        /// <summary>
        /// Each gesture handler forwards to _curOpenPanel, so the gesture reaches whichever
        /// sub-panel is stored there.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }

        public override void SwipeRightEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeRightEvent();
            }
        }

        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }
    }
}
