/*
 * Lists the user's saved articles, followed by their own feed items, in one column under ItemRoot,
 * using one pool for each kind. Articles are stacked 190 units apart, and feed rows use their own
 * height. The total stacked height, `heigh`, decides in Nomove whether the scroll view is enabled.
 * The list is rebuilt on Open and whenever either update event fires.
 */
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMyFavorite : UICtrlViewRelateBase<UIViewMyFavorite>
    {
        public UICtrlMyFavorite()
        {
 
        }

        #region 重载ICtrlInterface
        private UIItemPool<UICtrlInformationListItem> _itemPool = new UIItemPool<UICtrlInformationListItem>();
        private UIItemPool<UICtrlItemVList> _dongtaiItemPool = new UIItemPool<UICtrlItemVList>();

        private static UICtrlMyFavorite _instance;
        public static UICtrlMyFavorite Instance
        {
            get
            {
                // Looked up from GUIManager on first use and cached after that.
                UICtrlMyFavorite instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlMyFavorite>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        public override void Awake()
        {
            AddListener("OnSelfArticleUpdate", OnUpdateInformationArticle);
            AddListener("OnSelfDongtaiUpdate", OnUpdateInformationArticle);
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!(base.Open(value, ignoreAnim)))
            {
                return false;
            }
            // Resets the scroll position before the rebuild so the list opens at the top.
            _cachedView.scrollview.ResetPosition();
            OnUpdateInformationArticleList();
            return true;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }

        #endregion

        /// <summary>
        /// Total height of all rows laid out by the last rebuild. Nomove reads it.
        /// </summary>
        private float heigh;

        /// <summary>
        /// When the panel's first child has children, scrolling is turned off if the content is
        /// shorter than 1150 units. Example: 4 articles at 760 plus 300 of feed rows gives 1060, so
        /// scrolling is disabled.
        /// </summary>
        public void Nomove()
        {
            if (_uiTrans.GetChild(0).childCount > 0)
            {
                if (heigh < 1150f)
                {
                    _cachedView.ItemRoot.GetComponent<UIScrollView>().enabled = false;
                }
                else
                {
                    _cachedView.ItemRoot.GetComponent<UIScrollView>().enabled = true;
                }
            }
        }

        private void OnUpdateInformationArticleList()
        {
            if (!_isInit)
            {
                return;
            }
            heigh = 0;
            var itemlist = AppManager.Instance.UserData.SelfArticles;
            Vector3 pos = Vector3.zero;
            // Both pools are hidden before filling, so rows beyond the current list lengths stay
            // hidden.
            _itemPool.SetActive(false);
            for (int i = 0; i < itemlist.Count; i++)
            {
                var item = _itemPool.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = itemlist[i];
                pos += Vector3.down * 190;
                heigh += 190;
            }

            _dongtaiItemPool.SetActive(false);
            // Feed rows continue from the `pos` where the last article ended, so they stack below
            // the articles.
            var dongtailist = AppManager.Instance.UserData.SelfDongtais;
            for (int i = 0; i < dongtailist.Count; i++)
            {
                var item = _dongtaiItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = dongtailist[i];
                pos += Vector3.down * item.Height;
                heigh += item.Height;
            }

            Nomove();
        }

        private void OnUpdateInformationArticle()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateInformationArticleList();
        }

        public void OnReturnHandler()
        {
            UserManager.Instance.ReturnUserInfoPanel();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnHandler();
            }
        }
    }
}
