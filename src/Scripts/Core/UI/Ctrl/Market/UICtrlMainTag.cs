/*
 * Drives the bottom main tab bar. Awake publishes the controller as Instance and subscribes to
 * named messages. Init maps each tab to its button and label, greys every label, selects the
 * self-option tab for logged-in users or the market tab otherwise, and links the view back to this
 * controller. Each click handler closes shared panels, sets GUIManager.CanMacPos, swaps each tab's
 * selected and unselected textures, and calls ChangeMainTag. ChangeMainTag closes the previous
 * tab's UI, restores its button, then disables and reddens the new tab's button, opens the new
 * tab's UI and records the tab as current. UpdateMaintagTexture swaps the built-in icons for
 * downloaded images, and OnUserNotice drives the "mine" badge.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// 主界面Tag的逻辑机制
    /// </summary>
    [UICtrlBase]
    public class UICtrlMainTag : UICtrlViewRelateBase<UIViewMainTag>
    {
        /// <summary>
        /// uictrl全局静态单例，方便外面调用
        /// </summary>
        public static UICtrlMainTag Instance;

        /// <summary>
        /// 主TAG枚举，包括行情，资讯，动态
        /// </summary>
        private EMainTag _curMainTag;

        /// <summary>
        /// 按钮dic
        /// </summary>
        private Dictionary<EMainTag, UIButton> _buttonDic = new Dictionary<EMainTag, UIButton>();

        /// <summary>
        /// Label recoloured for each tab; Message and Bar share dynimicLabel, just as they share
        /// MessageButton.
        /// </summary>
        private Dictionary<EMainTag, UILabel> _buttonLabelDic = new Dictionary<EMainTag, UILabel>();

        public UICtrlMainTag()
        {

        }

        /// <summary>
        /// 注册监听
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            // Set on every Awake, so the most recently awakened controller is the one other code
            // reaches.
            Instance = this;

            // Each string must match the name used by whoever broadcasts it, or the handler is
            // never invoked.
            AddListener("OnIsHaveNewArticalMessageUpdate", OnZixunTishiUpdate);
            AddListener("OnIsHaveNewDaveMessageUpdate", OnMessageTishiUpdate);
            AddListener("OnUserNotice", OnUserNotice);
            AddListener("UpdateMaintagTexture", UpdateMaintagTexture);
        }

        /// <summary>
        /// 反注册监听
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
        }

        public EMainTag CurMainTag
        {
            get { return _curMainTag; }
        }

        /// <summary>
        /// 初始化mainTag
        /// </summary>
        /// <returns></returns>
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Dictionary.Add throws on a repeated key, so Init can run only once per instance.
            _buttonDic.Add(EMainTag.Information, _cachedView.ZixunButton);
            _buttonDic.Add(EMainTag.Market, _cachedView.HangqingButton);
            _buttonDic.Add(EMainTag.Message, _cachedView.MessageButton);
            // Bar reuses the Message button, so a switch between Message and Bar enables and then
            // disables the same button and leaves it disabled.
            _buttonDic.Add(EMainTag.Bar, _cachedView.MessageButton);
            _buttonDic.Add(EMainTag.Mine, _cachedView.MyButton);
            _buttonDic.Add(EMainTag.SelfOption, _cachedView.SelfOptionButton);

            _buttonLabelDic.Add(EMainTag.Information, _cachedView.zhuntiLabel);
            _buttonLabelDic.Add(EMainTag.Market, _cachedView.indexLabel);
            _buttonLabelDic.Add(EMainTag.Message, _cachedView.dynimicLabel);
            _buttonLabelDic.Add(EMainTag.Bar, _cachedView.dynimicLabel);
            _buttonLabelDic.Add(EMainTag.Mine, _cachedView.myLabel);
            _buttonLabelDic.Add(EMainTag.SelfOption, _cachedView.selfLabel);

            // Every label starts grey; ChangeMainTag then turns only the selected tab's label red.
            foreach (UILabel l in _buttonLabelDic.Values)
            {
                l.color = UIConstDefine.GreyLabelColor;
            }
            // 首次加载登录默认跳转自选界面
            if (AppManager.Instance.UserData.IsLogin)
            {
                // The initial selection goes through the full click path, so textures, panels and
                // the statistics record are all set up.
                OnSelfOptionClickHandler();
            }
            else
            {
                OnHangqingClickHandler();
            }

            // The view's click methods forward through this reference.
            _cachedView.uictrl = this;

            // Refreshes the "mine" badge once when the tab bar is set up.
            OnUserNotice();

            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            // Done on every Open, so swipe messages are sent to this view's object, where OnSwipe
            // turns them into SwipeRightEvent and SwipeLeftEvent broadcasts.
            AppManager.Instance.SwipeRecognizer.EventMessageTarget = _cachedView.gameObject;

            return true;
        }

        /// <summary>
        /// 更新Maintag
        /// </summary>
        public void UpdateMaintagTexture()
        {
            // Each of the five tabs follows the same rule. When both image addresses are empty
            // strings, the built-in sprite stays visible. Otherwise the unselected image loads
            // into the Normal texture, the sprite is hidden once that load calls back, and the
            // selected image loads into the highlighted texture with alpha set to 1. A null
            // address is not equal to string.Empty, so null takes the download branch.
            if (AppManager.Instance.UpdateImage.shouyeNormal == string.Empty && AppManager.Instance.UpdateImage.shouyeUrl == string.Empty)
            {
                _cachedView.hangqingSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.shouyeNormal, _cachedView.hangqingNormal, () =>
                {
                    _cachedView.hangqingSprite.gameObject.SetActive(false);
                });
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.shouyeUrl, _cachedView.hangqingTexture);
                _cachedView.hangqingTexture.alpha = 1f;
            }

            if (AppManager.Instance.UpdateImage.selfNormal == string.Empty && AppManager.Instance.UpdateImage.selfUrl == string.Empty)
            {
                _cachedView.selfSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.selfNormal, _cachedView.selfNormal, () =>
                {
                    _cachedView.selfSprite.gameObject.SetActive(false);
                });
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.selfUrl, _cachedView.selfTexture);
                _cachedView.selfTexture.alpha = 1f;
            }

            if (AppManager.Instance.UpdateImage.gonggaoNormal == string.Empty && AppManager.Instance.UpdateImage.gonggaoUrl == string.Empty)
            {
                _cachedView.zixunSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.gonggaoNormal, _cachedView.zixunNormal, () =>
                {
                    _cachedView.zixunSprite.gameObject.SetActive(false);
                });
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.gonggaoUrl, _cachedView.zixunTexture);
                _cachedView.zixunTexture.alpha = 1f;
            }

            // The message tab uses normalMessageNormal for unselected and pressMessageTexture for
            // selected.
            if (AppManager.Instance.UpdateImage.messageNormal == string.Empty && AppManager.Instance.UpdateImage.messageUrl == string.Empty)
            {
                _cachedView.messageSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.messageNormal, _cachedView.normalMessageNormal, () =>
                {
                    _cachedView.messageSprite.gameObject.SetActive(false);
                });
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.messageUrl, _cachedView.pressMessageTexture);
                _cachedView.pressMessageTexture.alpha = 1f;
            }

            if (AppManager.Instance.UpdateImage.mineNormal == string.Empty && AppManager.Instance.UpdateImage.mineUrl == string.Empty)
            {
                _cachedView.mineSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.mineNormal, _cachedView.mineNormal, () =>
                {
                    _cachedView.mineSprite.gameObject.SetActive(false);
                });
                ResourceManager.Instance.RetrieveTexture(AppManager.Instance.UpdateImage.mineUrl, _cachedView.mineTexture);
                _cachedView.mineTexture.alpha = 1f;
            }
        }

        /// <summary>
        /// 选择自选导航按钮响应程序
        /// </summary>
        public void OnSelfOptionClickHandler()
        {
            // Every tab handler first closes the special information panel and the shared web
            // view, so neither stays on top of the new tab.
            InformationManager.Instance.CloseSpecialPanel();

            ShareManager.Instance.CloseUniWeb();

            // CanMacPos is false for the self-option, market, mine and simulation handlers and
            // true for information and message.
            GUIManager.Instance.CanMacPos = false;

            // In each handler the chosen tab shows its selected texture and hides its Normal one,
            // and every other tab shows the reverse.
            _cachedView.mineTexture.gameObject.SetActive(false);
            _cachedView.zixunTexture.gameObject.SetActive(false);
            _cachedView.hangqingTexture.gameObject.SetActive(false);
            _cachedView.selfTexture.gameObject.SetActive(true);
            _cachedView.mineNormal.gameObject.SetActive(true);
            _cachedView.zixunNormal.gameObject.SetActive(true);
            _cachedView.hangqingNormal.gameObject.SetActive(true);
            _cachedView.selfNormal.gameObject.SetActive(false);
            _cachedView.normalMessageNormal.gameObject.SetActive(true);
            _cachedView.pressMessageTexture.gameObject.SetActive(false);

            // If self-option is already current, ChangeMainTag returns at once and only the
            // textures above change.
            ChangeMainTag(EMainTag.SelfOption);
        }

        public void OnHangqingClickHandler()
        {
            InformationManager.Instance.CloseSpecialPanel();

            ShareManager.Instance.CloseUniWeb();

            GUIManager.Instance.CanMacPos = false;

            _cachedView.mineTexture.gameObject.SetActive(false);
            _cachedView.zixunTexture.gameObject.SetActive(false);
            _cachedView.hangqingTexture.gameObject.SetActive(true);
            _cachedView.selfTexture.gameObject.SetActive(false);
            _cachedView.mineNormal.gameObject.SetActive(true);
            _cachedView.zixunNormal.gameObject.SetActive(true);
            _cachedView.hangqingNormal.gameObject.SetActive(false);
            _cachedView.selfNormal.gameObject.SetActive(true);
            _cachedView.normalMessageNormal.gameObject.SetActive(true);
            _cachedView.pressMessageTexture.gameObject.SetActive(false);

            ChangeMainTag(EMainTag.Market);
        }

        public void OnZixunClickHandler()
        {
            InformationManager.Instance.CloseSpecialPanel();

            ShareManager.Instance.CloseUniWeb();

            GUIManager.Instance.CanMacPos = true;

            _cachedView.mineTexture.gameObject.SetActive(false);
            _cachedView.zixunTexture.gameObject.SetActive(true);
            _cachedView.hangqingTexture.gameObject.SetActive(false);
            _cachedView.selfTexture.gameObject.SetActive(false);
            _cachedView.mineNormal.gameObject.SetActive(true);
            _cachedView.zixunNormal.gameObject.SetActive(false);
            _cachedView.hangqingNormal.gameObject.SetActive(true);
            _cachedView.selfNormal.gameObject.SetActive(true);
            _cachedView.normalMessageNormal.gameObject.SetActive(true);
            _cachedView.pressMessageTexture.gameObject.SetActive(false);

            ChangeMainTag(EMainTag.Information);
        }

        /// <summary>
        /// 模拟盈利按钮选中状态的回调函数
        /// </summary>
        public void OnSimulationProfit()
        {
            InformationManager.Instance.CloseSpecialPanel();

            ShareManager.Instance.CloseUniWeb();

            GUIManager.Instance.CanMacPos = false;

            // Hides every selected texture and shows every Normal one, so no tab icon appears
            // highlighted while the self-option tag is entered.
            _cachedView.mineTexture.gameObject.SetActive(false);
            _cachedView.zixunTexture.gameObject.SetActive(false);
            _cachedView.hangqingTexture.gameObject.SetActive(false);
            _cachedView.selfTexture.gameObject.SetActive(false);
            _cachedView.mineNormal.gameObject.SetActive(true);
            _cachedView.zixunNormal.gameObject.SetActive(true);
            _cachedView.hangqingNormal.gameObject.SetActive(true);
            _cachedView.selfNormal.gameObject.SetActive(true);
            _cachedView.normalMessageNormal.gameObject.SetActive(true);
            _cachedView.pressMessageTexture.gameObject.SetActive(false);

            ChangeMainTag(EMainTag.SelfOption);
        }

        public void OnMessageClickHandler()
        {
            InformationManager.Instance.CloseSpecialPanel();

            ShareManager.Instance.CloseUniWeb();

            GUIManager.Instance.CanMacPos = true;

            _cachedView.mineTexture.gameObject.SetActive(false);
            _cachedView.zixunTexture.gameObject.SetActive(false);
            _cachedView.hangqingTexture.gameObject.SetActive(false);
            _cachedView.selfTexture.gameObject.SetActive(false);
            _cachedView.mineNormal.gameObject.SetActive(true);
            _cachedView.zixunNormal.gameObject.SetActive(true);
            _cachedView.hangqingNormal.gameObject.SetActive(true);
            _cachedView.selfNormal.gameObject.SetActive(true);
            _cachedView.normalMessageNormal.gameObject.SetActive(false);
            _cachedView.pressMessageTexture.gameObject.SetActive(true);

            // The tag comes from UICtrlDynamicButton.IndexTag, so the message button can lead to
            // Message, Bar or any other tag that value holds.
            ChangeMainTag(UICtrlDynamicButton.Instance.IndexTag);

            // Runs after the switch so the follow marker is passed to the dynamic index panel when
            // it is shown.
            ShowSign();

        }

        public void OnPressMessageClickHandler()
        {
        }

        public void OnMyClickHandler()
        {
            InformationManager.Instance.CloseSpecialPanel();

            ShareManager.Instance.CloseUniWeb();

            GUIManager.Instance.CanMacPos = false;

            _cachedView.mineTexture.gameObject.SetActive(true);
            _cachedView.zixunTexture.gameObject.SetActive(false);
            _cachedView.hangqingTexture.gameObject.SetActive(false);
            _cachedView.selfTexture.gameObject.SetActive(false);
            _cachedView.mineNormal.gameObject.SetActive(false);
            _cachedView.zixunNormal.gameObject.SetActive(true);
            _cachedView.hangqingNormal.gameObject.SetActive(true);
            _cachedView.selfNormal.gameObject.SetActive(true);
            _cachedView.normalMessageNormal.gameObject.SetActive(true);
            _cachedView.pressMessageTexture.gameObject.SetActive(false);

            ChangeMainTag(EMainTag.Mine);
        }

        public void OnCommentClickHandler()
        {
            // Comment has no entry in _buttonDic, so no button or label is recoloured and the tab
            // textures stay as they were.
            ChangeMainTag(EMainTag.Comment);
        }

        /// <summary>
        /// 更换Tag底部切换启动状态
        /// </summary>
        /// <param name="tag"></param>
        public void ChangeMainTag(EMainTag tag)
        {
            // Re-selecting the current tab does nothing: no reopen and no statistics record.
            if (_curMainTag == tag)
            {
                return;
            }

            // When the current tag is NONE there is nothing to close.
            if (_curMainTag != EMainTag.NONE)
            {
                if (_buttonDic.ContainsKey(_curMainTag))
                {
                    _buttonDic[_curMainTag].isEnabled = true;
                    _buttonLabelDic[_curMainTag].color = UIConstDefine.GreyLabelColor;
                }
                // The front dynamic button is closed on every switch and reopened below only for
                // Message and Bar.
                GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);

                // Must run before _curMainTag is overwritten at the end, because it still needs
                // the old tag.
                switch (_curMainTag)
                {
                    case EMainTag.SelfOption:
                        GUIManager.Instance.CloseUI<UICtrlSelfOption>(false);
                        break;
                    case EMainTag.Market:
                        GUIManager.Instance.CloseUI<MarketManager>(false);
                        break;
                    case EMainTag.Information:
                        GUIManager.Instance.CloseUI<InformationManager>(false);
                        break;
                    case EMainTag.Message:
                        GUIManager.Instance.CloseUI<DongtaiManager>(false);
                        break;
                    case EMainTag.Mine:
                        GUIManager.Instance.CloseUI<UserManager>(false);
                        break;
                    case EMainTag.Comment:
                        GUIManager.Instance.CloseUI<CommentManager>(false);
                        break;
                    case EMainTag.Bar:
                        GUIManager.Instance.CloseUI<UICtrlVelleNoPostBarManager>(false);
                        break;
                    default:
                        break;
                }
            }

            // Comment and NONE have no button, so they skip the recolouring.
            if (_buttonDic.ContainsKey(tag))
            {
                _buttonDic[tag].isEnabled = false;
                _buttonLabelDic[tag].color = UIConstDefine.RedLabelColor;
            }

            switch (tag)
            {
                case EMainTag.SelfOption:
                    GUIManager.Instance.OpenUI<UICtrlSelfOption>(null, true);
                    // Every tab except Comment and Bar sends one statistics record on entry, each
                    // with a different second argument.
                    StatisticsManager.Instance.SendStatiticsData(30, 2, 0);
                    break;
                case EMainTag.Market:
                    GUIManager.Instance.OpenUI<MarketManager>(null, true);
                    StatisticsManager.Instance.SendStatiticsData(30, 1, 0);
                    break;
                case EMainTag.Information:
                    GUIManager.Instance.OpenUI<InformationManager>(null, true);
                    var infoUI = GUIManager.Instance.GetUI<UICtrlInfomationIndexPanel>();
                    // The information index panel's position is reset each time this tab is
                    // entered.
                    infoUI.OnResetPosition();
                    StatisticsManager.Instance.SendStatiticsData(30, 3, 0);
                    break;
                case EMainTag.Message:
                    GUIManager.Instance.OpenUI<DongtaiManager>(null, true);
                    GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
                    StatisticsManager.Instance.SendStatiticsData(30, 4, 0);
                    break;
                case EMainTag.Mine:
                    GUIManager.Instance.OpenUI<UserManager>(null, true);
                    StatisticsManager.Instance.SendStatiticsData(30, 5, 0);
                    break;
                case EMainTag.Comment:
                    GUIManager.Instance.OpenUI<CommentManager>(null, true);
                    break;
                case EMainTag.Bar:
                    GUIManager.Instance.OpenUI<UICtrlVelleNoPostBarManager>(null, true);
                    GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
                    break;
                default:
                    break;
            }

            _curMainTag = tag;
        }

        /// <summary>
        /// 登录切换跳转方法
        /// </summary>
        /// <param name="tag"></param>
        public void LoginChangeMainTag(EMainTag tag)
        {
            if (_curMainTag != EMainTag.NONE)
            {
                if (_buttonDic.ContainsKey(_curMainTag))
                {
                    _buttonDic[_curMainTag].isEnabled = true;
                    _buttonLabelDic[_curMainTag].color = UIConstDefine.GreyLabelColor;
                }

                GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);

                switch (_curMainTag)
                {
                    case EMainTag.SelfOption:
                        GUIManager.Instance.CloseUI<UICtrlSelfOption>(false);
                        break;
                    case EMainTag.Market:
                        GUIManager.Instance.CloseUI<MarketManager>(false);
                        break;
                    case EMainTag.Information:
                        GUIManager.Instance.CloseUI<InformationManager>(false);
                        break;
                    case EMainTag.Message:
                        GUIManager.Instance.CloseUI<DongtaiManager>(false);
                        break;
                    case EMainTag.Mine:
                        GUIManager.Instance.CloseUI<UserManager>(false);
                        break;
                    case EMainTag.Comment:
                        GUIManager.Instance.CloseUI<CommentManager>(false);
                        break;
                    case EMainTag.Bar:
                        GUIManager.Instance.CloseUI<UICtrlVelleNoPostBarManager>(false);
                        break;
                    default:
                        break;
                }
            }

            if (_buttonDic.ContainsKey(tag))
            {
                _buttonDic[tag].isEnabled = false;
                _buttonLabelDic[tag].color = UIConstDefine.RedLabelColor;
            }

            switch (tag)
            {
                case EMainTag.SelfOption:
                    GUIManager.Instance.OpenUI<UICtrlSelfOption>(null, true);
                    StatisticsManager.Instance.SendStatiticsData(30, 2, 0);
                    break;
                case EMainTag.Market:
                    GUIManager.Instance.OpenUI<MarketManager>(null, true);
                    StatisticsManager.Instance.SendStatiticsData(30, 1, 0);
                    break;
                case EMainTag.Information:
                    GUIManager.Instance.OpenUI<InformationManager>(null, true);
                    var infoUI = GUIManager.Instance.GetUI<UICtrlInfomationIndexPanel>();
                    infoUI.OnResetPosition();
                    StatisticsManager.Instance.SendStatiticsData(30, 3, 0);
                    break;
                case EMainTag.Message:
                    GUIManager.Instance.OpenUI<DongtaiManager>(null, true);
                    StatisticsManager.Instance.SendStatiticsData(30, 4, 0);
                    break;
                case EMainTag.Mine:
                    GUIManager.Instance.OpenUI<UserManager>(null, true);
                    StatisticsManager.Instance.SendStatiticsData(30, 5, 0);
                    break;
                case EMainTag.Comment:
                    GUIManager.Instance.OpenUI<CommentManager>(null, true);
                    break;
                case EMainTag.Bar:
                    GUIManager.Instance.OpenUI<UICtrlVelleNoPostBarManager>(null, true);
                    break;
                default:
                    break;
            }

            _curMainTag = tag;
        }

        /// <summary>
        /// 用户提示信息
        /// </summary>
        public void OnUserNotice()
        {
            // Counts are not applied before initialisation, when the view may not be ready.
            if (!_isInit)
            {
                return;
            }

            // Total of answer and question prompts.
            int result = AppManager.Instance.UserData.MyAnswerTishiNum + AppManager.Instance.UserData.MyAskTishiNum;

            int result1 = AppManager.Instance.UserData.GetTomeNum + AppManager.Instance.UserData.GetCommentNum + AppManager.Instance.UserData.LikeMeNum + AppManager.Instance.UserData.DashangMeNum;
            // The value of the assignment is the sum itself, not a re-read of the label. The Tishi
            // setter already shows or hides the badge, and the branches below repeat that. For
            // example, 1 answer, 0 asks, 2 mentions, 0 comments, 0 likes, 0 tips and 3 fans give
            // 6, so the label reads "6" and the badge is shown.
            if ((_cachedView.myInfoNumber.Tishi = result1 + result + AppManager.Instance.UserData.FansNum) > 0)
            {
                _cachedView.myInfoNumber.gameObject.SetActive(true);
            }
            else
            {
                _cachedView.myInfoNumber.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 资讯提示更新
        /// </summary>
        private void OnZixunTishiUpdate()
        {
            if (!_isInit)
            {
                return;
            }
        }

        /// <summary>
        /// 动态提示更新
        /// </summary>
        private void OnMessageTishiUpdate()
        {
            if (!_isInit)
            {
                return;
            }
        }

        /// <summary>
        /// 关闭动态界面时 激活动态大v的关注
        /// </summary>
        public void ShowDongtaiGuanzhuSign()
        {
            // Guarded by the cached view rather than _isInit. It turns the marker on and then
            // passes it to the dynamic index panel.
            if (_cachedView != null)
            {
                _cachedView.sign.gameObject.SetActive(true);
                ShowSign();
            }
        }

        public void CloseDongtaiGuanzhuSign()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.sign.gameObject.SetActive(false);
        }

        public void ShowSign()
        {
            if (!_isInit)
            {
                return;
            }
            // The panel is looked up first, but it is only told to show its follow marker when
            // this view's marker is active.
            var infoUI = GUIManager.Instance.GetUI<UICtrlDongtaiIndexPanel>();
            if (_cachedView.sign.gameObject.activeSelf)
            {
                infoUI.ShowGuanzhuSign();
            }
        }

        public void OnUserLogin()
        {
            // Every login lands on the self-option tab through the full click path; if that tab is
            // already current, only textures and panels are reset.
            OnSelfOptionClickHandler();
        }
    }
}
