/*
 * Drives a bar screen with three tabs: bar square, hot bar posts and go-to-bar. Each tab handler
 * slides the view's titleBg to a per-tab x position at y -88 over 0.2 seconds. It then closes the
 * other two tab panels and UICtrlDynamicButton, and opens its own panel followed by
 * UICtrlDynamicButton. Opening the screen always selects the go-to-bar tab, and closing it shuts
 * all four child panels. BarId keeps the bar chosen from a list item, set just before the posts
 * info panel opens.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlVelleNoPostBarManager : UICtrlViewRelateBase<UIViewVelleNoPostBarManager>
    {
        public int BarId
        {
            get;
            private set;
        }
        private static UICtrlVelleNoPostBarManager _instance;
        public UICtrlVelleNoPostBarManager()
        {
        }
        public static UICtrlVelleNoPostBarManager Instance
        {
            get
            {
                // The controller is fetched from GUIManager on first access and cached in the
                // static field for later calls.
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlVelleNoPostBarManager>();
                    return _instance;
                }
                else
                {
                    return _instance;
                }
            }
        }
        public override void Awake()
        {
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Links the view back to this controller so the view's click handlers can forward to
            // it.
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // The default tab is selected only after base Open succeeds.
            OnClickGoToBar();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            // The child panels are closed only when base Close succeeds.
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlHotBarPostsPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoToBarPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlBarSquarePanel>(false);
            return true;
        }

        public void OnClickBarSquare()
        {
            iTween.moveTo(this._cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(-270, -88f, 0));
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlHotBarPostsPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoToBarPanel>(false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlBarSquarePanel>(null, false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
        }
        public void OnClickHotBarPosts()
        {
            iTween.moveTo(this._cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(-133, -88, 0));
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlBarSquarePanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoToBarPanel>(false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlHotBarPostsPanel>(null, false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
        }
        public void OnClickGoToBar()
        {
            iTween.moveTo(this._cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(8, -88, 0));
            // UICtrlDynamicButton is closed along with the other panels and reopened after the
            // tab's panel, so it is opened last.
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlBarSquarePanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlHotBarPostsPanel>(false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlGoToBarPanel>(null, false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
        }

        public void OnClickBarSearch()
        {
            // IndexSearch is set to false before the search panel opens.
            UICtrlSearchPanel.Instance.IndexSearch = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlSearchPanel>(null, false);
        }
        public void OnClickItemBar(int id)
        {
            BarId = id;
            GUIFrontUIManager.Instance.OpenUI<UICtrlBarPostsInfoPanel>(null, false);
        }
    }
}
