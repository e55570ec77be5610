/*
 * A hub of entry buttons into the notice sub-pages: comments, related-to-me, dashang and likes.
 * Each entry has a badge count read from UserData. Open lays out the entries, since the dashang
 * entry only exists when UserData.IsDav is set, and then refreshes the badges. Each entry opens
 * its target through UserManager; the comment, related-to-me and like entries also request fresh
 * notice info.
 */
namespace E
{
    using UnityEngine;

    /// <summary>
    /// 与我相关的页面
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlRelatedToMePanel : UICtrlViewRelateBase<UIViewRelatedToMePanel>
    {
        static UICtrlRelatedToMePanel _instance;
        public UICtrlRelatedToMePanel()
        {

        }
        public static UICtrlRelatedToMePanel Instance
        {
            get
            {
                // The controller is fetched lazily from GUIManager and cached; a null result means
                // the next access asks again.
                _instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlRelatedToMePanel>() : _instance;
                return _instance;
            }
        }
        /// <summary>
        /// 界面加载时，执行一次
        /// </summary>
        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }
        /// <summary>
        /// 执行一次
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
                return false;
            this._cachedView.uictrl = this;
            return true;
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            OnRefreshHandler();
            TipNumRefresh();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            return true;
        }

        public void TipNumRefresh()
        {
            // Does nothing when _cachedView evaluates false, so it can be called before the view
            // is bound.
            if (_cachedView)
            {
                _cachedView.tomeNum.Tishi = AppManager.Instance.UserData.GetTomeNum;
                _cachedView.commentNum.Tishi = AppManager.Instance.UserData.GetCommentNum;
                _cachedView.dashangMeNum.Tishi = AppManager.Instance.UserData.DashangMeNum;
                _cachedView.likeMeNum.Tishi = AppManager.Instance.UserData.LikeMeNum;
            }
        }
        /// <summary>
        /// 刷新打赏入口的显示和各入口的位置
        /// </summary>
        public void OnRefreshHandler()
        {
            // The entries stack from y -400. When IsDav is set, the dashang entry takes -400 and
            // the like entry moves 101 down to -501. Otherwise the dashang entry is hidden and the
            // like entry takes -400 itself.
            Vector3 origin = new Vector3(0, -400, 0);
            if (AppManager.Instance.UserData.IsDav)
            {
                this._cachedView.dashangMeTrans.gameObject.SetActive(true);
                this._cachedView.dashangMeTrans.transform.localPosition = origin;
                origin += Vector3.down * 101;
            }
            else
            {
                this._cachedView.dashangMeTrans.gameObject.SetActive(false);
            }
            this._cachedView.likeMeTrans.transform.localPosition = origin;

        }
        /// <summary>
        /// 收到的评论
        /// </summary>
        public void OnClickGetComment()
        {
            UserManager.Instance.OpenGetCommentPanel();
            // The sub-panel opens first, then a notice-info request goes out, the same order the
            // related-to-me and like entries use.
            HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
        }
        /// <summary>
        /// 来到我的
        /// </summary>
        public void OnClickRelatedTome()
        {
            UserManager.Instance.OpenGetRelatedTomePanel();
            HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
        }
        /// <summary>
        /// 打赏我的
        /// </summary>
        public void OnClickDashangMeHandler()
        {
            // Unlike the other entries, this one sends no notice-info request; it only sets
            // DashangType before opening the panel.
            UserManager.Instance.DashangType = DashangType.DashangMe;
            UserManager.Instance.OpenDashangMePanel();
        }
        /// <summary>
        /// 赞过我的
        /// </summary>
        public void OnClickLikeMeHandler()
        {
            // Records a MyPraised statistics event before opening the likes panel.
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyPraised);  //点击数据量
            UserManager.Instance.OpenLikeMePanel();
            HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
        }
        /// <summary>
        /// 返回我的主页
        /// </summary>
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
            // Back gestures return to the user-info panel only while the page is open.
            if (_isOpen)
                this.OnReturnHandler();
        }

    }
}
