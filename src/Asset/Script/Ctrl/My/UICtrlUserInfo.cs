/*
 * Drives the signed-in user's own profile page. It fills the view's name, badges, counters, avatar
 * and menu rows from AppManager.Instance.UserData, and most menu clicks send a statistics event
 * and then open a panel through UserManager or GUIFrontUIManager. Init binds the view, draws once,
 * reparents the panel and settles the stored tip flag. Open then sends fresh user-info and
 * activity requests and loads the menu icons. UpdatePanel is the single redraw routine; the login,
 * logout, info-changed, user-info and activity events registered in Awake rerun it. The isAnswer,
 * isYuLiu and activity fields it reads decide which lower menu rows appear and where they sit.
 */
using UnityEngine;
namespace E
{
    #region UICtrl
    [UICtrlBase]
    public class UICtrlUserInfo : UICtrlViewRelateBase<UIViewUserInfo>
    {
        /// <summary>
        /// Copied from UserData.IsAnswer by RefreshPanel and UpdatePanel; when true, UpdatePanel
        /// shows the myanswer row and pushes the rows below it down by 91.
        /// </summary>
        private bool isAnswer = false;//回答权限
        /// <summary>
        /// Starts false and turns true only in OnUpdateMyActivity, after activity has been
        /// assigned, so UpdatePanel reads activity only once one has arrived.
        /// </summary>
        private bool isYuLiu = false;//预留
        /// <summary>
        /// Holds the last activity received by OnUpdateMyActivity; UpdatePanel uses its title and
        /// photo, and OnClickMyActivity uses its id, type and param.
        /// </summary>
        private EActivity activity;//广告位
        #region 重载父类方法
        /// <summary>
        /// 监听通知
        /// </summary>
        public override void Awake()
        {
            // Login and logout redraw the panel once Init has run, even while it is closed; the
            // info-changed event also requires it to be open.
            AddListener("OnUserLogin", OnUserLogin);
            AddListener("OnUserLogout", OnUserLogout);
            AddListener("OnUserInfoChanged", OnUserInfoChanged);
            
            // Notice events refresh only the counters and tip markers, not the whole panel.
            AddListener("OnUserNotice", OnUserNotice);
            // Typed events: a user-info update redraws only when it carries the current user's id,
            // and the activity event feeds the activity row.
            this.AddListener<UserInfo>("OnUpdateUserInfo", OnUpdateUserInfo);
            this.AddListener<EActivity>("OnUpdateMyActivity", OnUpdateMyActivity);
            SetAnimInfoHomePageChildPageNew();
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            // If the base open fails, no requests are sent, no icons are loaded and false is
            // passed up.
            if(!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // RefreshPanel sends its requests first; UpdateImage then hides the v, ar and rzState
            // badges until UpdatePanel next runs and sets them from the user's flags.
            RefreshPanel();
            UpdateImage();
            return true;
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        #endregion

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // The view needs this back-reference before any of its forwarded clicks can reach the
            // controller.
            _cachedView.uictrl = this;
            UpdatePanel();
            // Reparents the panel under UserManager's UI transform after the first draw.
            _uiTrans.parent = UserManager.Instance.UITrans;
            UpdateNoticeInfo();
            // IsFirstLogin must read the stored tip value before the next line overwrites it with
            // firstTip; from then on, while firstTip keeps the same value, each Init finds the two
            // equal and hides the tip.
            IsFirstLogin();
            PlayerPrefs.SetInt("备忘提示",GUIManager.Instance.firstTip);
            return true;
        }

        public override void RefreshPanel()
        {
            // IsRefreshImage acts as a one-shot skip: if something set it true, this call sends no
            // user-info request and clears the flag, so the next refresh sends again.
            if (!AppManager.Instance.UserData.IsRefreshImage)
            {
                AppManager.Instance.UserData.SendGetUserInfo();
            }
            AppManager.Instance.UserData.IsRefreshImage = false;
            // The MyActivity small-adv request is sent on every refresh, whatever the flag was.
            AppManager.Instance.UserData.SendGetSmallAdvInfoRequest(ESmallAdvType.MyActivity);
            isAnswer = AppManager.Instance.UserData.IsAnswer;
        }
        private void IsFirstLogin ()
        {
            // PlayerPrefs.GetInt returns 0 when the key is missing, so on a first run the tip
            // stays visible unless firstTip is 0.
            int remindTip = PlayerPrefs.GetInt("备忘提示");
            if (remindTip == GUIManager.Instance.firstTip)
            {
                this._cachedView.tishi.gameObject.SetActive(false);
            }
            else
            {
            }
        }
        public void OnPreWarningHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyEarlyWarning);
            UserManager.Instance.OpenPreWarningPanel();
            StatisticsManager.Instance.SendStatiticsData(24, 1);
        }



        public void OnAboutUsClickHanlder()
        {
            UserManager.Instance.OpenAboutUsPanel();
        }

        public void OnSendCommentClickHandler()
        {
            UserManager.Instance.OpenProposalPanel();
        }

        public void OnChangeImageClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyHeadSculpture);
            UserManager.Instance.OnChangeImageClickHandler();
        }

        /// <summary>
        /// 我的消息
        /// </summary>
        public void OnGetMessageClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyAboutMyself);
            UserManager.Instance.OpenMyMessagePanel();
        }
        /// <summary>
        /// 我的红币
        /// </summary>
        public void OnMyCoinClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyRedCoin);
            UserManager.Instance.OpenMyCoinPanel();
        }
        /// <summary>
        /// 我的提问
        /// </summary>
        public void OnMyAskClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyAsk);
            // Asktype is set before the panel opens, so it already reads MyAsk when OpenMyAskPanel
            // runs; OnMyAnswerClickHandler sets MyAnswer in the same way.
            UserManager.Instance.Asktype = AskType.MyAsk;
            UserManager.Instance.OpenMyAskPanel();
        }
        /// <summary>
        /// 损益
        /// </summary>
        public void OnClickProfitLossHandler()
        {
            // ShowTitle is set on the profit controller's instance before that UI opens, and the
            // self-profit panel is opened second.
            UICtrlProfit.Instance.ShowTitle = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlProfit>();
            GUIFrontUIManager.Instance.OpenUI<UICtrlMySelfProfitPanel>();
        }
        /// <summary>
        /// 我的打赏
        /// </summary>
        public void OnClickDashangHandler()
        {
            // DashangType is set to MyDashang before the panel opens, so the panel opens with that
            // value already in place.
            UserManager.Instance.DashangType = DashangType.MyDashang;
            UserManager.Instance.OpenDashangMePanel();
        }
        /// <summary>
        /// 系统消息
        /// </summary>
        public void OnGetMeMessageClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MySystemNew);
            UserManager.Instance.OpenMeMessagePanel();
            HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
        }
        /// <summary>
        /// 我的动态
        /// </summary>
        public void OnMyDongtaiClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyDynamic);
            UserManager.Instance.OpenMyDongtaiPanel();
        }
        /// <summary>
        /// 我的赞
        /// </summary>
        public void OnMyLikeClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyParising);
            UserManager.Instance.OpenMeLikePanel();
        }
        /// <summary>
        /// 关注列表
        /// </summary>
        public void OnAttentionListClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyAttention);
            // Both list handlers pass the signed-in user's own id, so they open this user's
            // attention and fans lists.
            UserManager.Instance.OpenUserAttentionPanel(AppManager.Instance.UserData.UserId);
        }
        /// <summary>
        /// 粉丝列表
        /// </summary>
        public void OnFansListClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyFans);
            UserManager.Instance.OpenUserFansPanel(AppManager.Instance.UserData.UserId);
        }
        /// <summary>
        /// 设置按钮
        /// </summary>
        public void OnSettingClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MySet);
            UserManager.Instance.OnSettingClickHandler();
        }
        /// <summary>
        /// 我的回答
        /// </summary>
        public void OnMyAnswerClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyAnswer);
            UserManager.Instance.Asktype = AskType.MyAnswer;
            UserManager.Instance.OpenMyAnswerPanel();
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        private void UpdatePanel()
        {
            // Reads straight from UserData on each call, so every call redraws from current data;
            // isAnswer is refreshed here as well.
            isAnswer = AppManager.Instance.UserData.IsAnswer;
            _cachedView.NameLabel.text = AppManager.Instance.UserData.Username;
            bool isDav = AppManager.Instance.UserData.IsDav;
            int renzheng = AppManager.Instance.UserData.Renzheng;
            // beianren is the same IsAnswer value, so the ar badge and the myanswer row always
            // appear together.
            bool beianren = AppManager.Instance.UserData.IsAnswer;
            _cachedView.v.gameObject.SetActive(isDav);
            _cachedView.ar.gameObject.SetActive(beianren);
            // rzState shows only for Renzheng 2, with sprite realname2; for other values its
            // sprite is set to realname while it stays hidden.
            _cachedView.rzState.gameObject.SetActive(renzheng==2);
            string rzStateSpriteName = renzheng == 2 ? "2" : string.Empty;
            _cachedView.rzState.spriteName = "realname" + rzStateSpriteName;
            // Renzheng 0, 1 and 2 each set rzLabel with an NGUI colour prefix; any other value
            // leaves the previous text in place.
            if(renzheng==0)
            {
                _cachedView.rzLabel.text = "[ababab]未认证";
            }
            else if(renzheng==1)
            {
                _cachedView.rzLabel.text = "[fea001]认证中...";
            }
            else if(renzheng==2)
            {
                _cachedView.rzLabel.text = "[fea001]已认证";
            }
            // Badges sit to the right of the name at its width plus a fixed gap, with wider gaps
            // when the v badge comes first. For a name 120 wide with v and ar shown, ar lands at
            // x+210 and rzState at x+280; with neither v nor ar, rzState lands at x+140.
            if (isDav)
            {
                _cachedView.v.spriteName = CommonTools.GetVIcon(AppManager.Instance.UserData.Vdl);
                _cachedView.ar.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 90);
                if (beianren)
                {
                    _cachedView.rzState.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 160);
                }
                else
                {
                    _cachedView.rzState.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 90);
                }
                
            }
            else
            {
                _cachedView.ar.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 20);
                if (beianren)
                {
                    _cachedView.rzState.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 90);
                }
                else
                {
                    _cachedView.rzState.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 20);
                }

            }
     

            // The colour tags split the line: a Duration of 30 renders 30 in fea001 and then 天 in
            // e2e2e2.
            _cachedView.duration.text = "[fea001ff]" + AppManager.Instance.UserData.Duration + "[e2e2e2ff]天";

            // An empty or null introduction shows the placeholder text and hides pointLabel.
            if (string.IsNullOrEmpty(AppManager.Instance.UserData.Introuction))
            {
                _cachedView.introduction.text = "简介：介绍一下自己吧";
                _cachedView.pointLabel.SetActive(false);
            }
            else
            {
			    
                // ResizeFreely is set before the text so the label's width grows to fit the full
                // text and can be measured; at 578 or wider the label is clamped back to 578 and
                // pointLabel is shown.
                _cachedView.introduction.overflowMethod = UILabel.Overflow.ResizeFreely;
                _cachedView.introduction.text = "简介：" + AppManager.Instance.UserData.Introuction;
                if (_cachedView.introduction.width >= 578)
                {
                    _cachedView.introduction.overflowMethod = UILabel.Overflow.ClampContent;
                    _cachedView.introduction.width = 578;
                    _cachedView.pointLabel.SetActive(true);
                }
                else
                {
                    _cachedView.pointLabel.SetActive(false);
                }
            }
            // Every star widget receives the same power value.
            for (int i = 0; i < _cachedView.stars.Length; i++) {
                _cachedView.stars [i].ChangeStarpower (AppManager.Instance.UserData.power);
            }

            // collectionLabel shows the sum of the two lists; for example, 3 articles and 4
            // dongtais give 7.
            _cachedView.collectionLabel.text = (AppManager.Instance.UserData.SelfArticles.Count + AppManager.Instance.UserData.SelfDongtais.Count).ToString();
            _cachedView.isregister.SetActive(!AppManager.Instance.UserData.IsRegister);
            // dvImage chooses the avatar. An empty value uses icon 17, and a whole number such as
            // 5 uses built-in icon 5. Any other value is loaded as a material into DavImage, with
            // normabelImage shown until LoadTextureComplete hides it.
            if (string.IsNullOrEmpty(AppManager.Instance.UserData.dvImage))
            {
                _cachedView.DavImage.gameObject.SetActive(false);
                _cachedView.UserImage.gameObject.SetActive(true);
                _cachedView.UserImage.spriteName = CommonTools.GetUserIcon(17);
            }
            else
            {
                int number;
                bool isDavImage = !int.TryParse(AppManager.Instance.UserData.dvImage, out number);
                if (isDavImage)
                {
                    _cachedView.normabelImage.SetActive(true);
                    ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UserData.dvImage, _cachedView.DavImage, LoadTextureComplete);
                }
                else
                {
                    _cachedView.UserImage.spriteName = CommonTools.GetUserIcon(number);
                }
                // Exactly one of DavImage and UserImage stays active.
                _cachedView.DavImage.gameObject.SetActive(isDavImage);
                _cachedView.UserImage.gameObject.SetActive(!isDavImage);
            }
            // Dongtai, attention and fans counts come from the other-users cache keyed by this
            // user's id; when there is no cached entry, the three labels are blanked.
            UserInfo info = AppManager.Instance.OtherUserData.GetOtherUserData(AppManager.Instance.UserData.UserId);
            if(info!=null)
            {
                _cachedView.DongtaiNumLabel.text = info.dongtainum.ToString();
                _cachedView.AttentionNumLabel.text = info.attentionNum.ToString();
                _cachedView.FansNumLabel.text = info.fansNum.ToString();
            }
            else
            {
                _cachedView.DongtaiNumLabel.text = string.Empty;
                _cachedView.AttentionNumLabel.text = string.Empty;
                _cachedView.FansNumLabel.text = string.Empty;
            }
            _cachedView.myanswer.gameObject.SetActive(isAnswer);
            _cachedView.yuliu.gameObject.SetActive(isYuLiu);
            // Rows stack downward from y -355: myanswer takes 91 when shown and tuijian takes 182.
            // With isAnswer true, tuijian sits at -446 and yuliu at -628; with it false, they sit
            // at -355 and -537.
            Vector3 offSet = new Vector3(0, -355, 0);
            if (isAnswer) {

                _cachedView.myanswer.localPosition = offSet;
                offSet += Vector3.down * 91;
            }
            _cachedView.tuijian.localPosition = offSet;
            offSet+=Vector3.down * 182;
            if (isYuLiu)
            {

                _cachedView.yuliu.localPosition = offSet;
                _cachedView.activityLabel.text = activity.title;
                // activitySprite stays visible while the activity photo loads, and the load
                // callback hides it.
                _cachedView.activitySprite.gameObject.SetActive(true);
                ResourceManager.Instance.RetrieveUIMaterial(activity.photo, _cachedView.activityImage, () =>
                {
                    _cachedView.activitySprite.gameObject.SetActive(false);
                });
			
            }
        }

        /// <summary>
        /// 最近发布的广告
        /// </summary>
        /// <param name="_activity">Activity.</param>
        public void OnUpdateMyActivity(EActivity _activity)
        {
            // An activity that arrives while the panel is closed or not yet initialised is
            // dropped. Once one is stored, isYuLiu stays true, so the row keeps showing on later
            // redraws.
            if (!_isOpen || !_isInit)
            {
                return;
            }
            this.activity = _activity;
            isYuLiu = true;
            UpdatePanel();
        }

        /// <summary>
        /// 点击广告位
        /// </summary>
        public void OnClickMyActivity()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyActivity);
            // Expects activity to have been set by OnUpdateMyActivity before this click.
            StatisticsManager.Instance.SendStatiticsData(15, activity.id);
            // For Article and Dav, param must hold a decimal integer because int.Parse throws
            // otherwise. Url passes param unchanged, and any other type only records the
            // statistics.
            switch (activity.type)
            {
                case EActivityType.Article:
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyActivity, Id2: 101, Id3: int.Parse(activity.param));
                    InformationManager.Instance.OpenArticle(int.Parse(activity.param));
                    break;
                case EActivityType.Url:
                    UniWebViewManager.Instance.OpenUrl(activity.param);
                    break;
                case EActivityType.Dav:
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyActivity, Id2:100, Id3: int.Parse(activity.param));
                    InformationManager.Instance.OpenV(int.Parse(activity.param));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Callback for the avatar material load started in UpdatePanel; it hides normabelImage
        /// once the texture has arrived.
        /// </summary>
        private void LoadTextureComplete()
        {
            _cachedView.normabelImage.SetActive(false);
        }
        /// <summary>
        /// Pushes the three unread counts into the counter widgets' Tishi. It shows FansTishiSprite
        /// only when FansNum is above 0, and isregister follows the same rule as in UpdatePanel.
        /// </summary>
        private void UpdateNoticeInfo()
        {
            _cachedView.GetCommentNum.Tishi = AppManager.Instance.UserData.GetRelatedTomeNum;
            _cachedView.MyAskNum.Tishi = AppManager.Instance.UserData.MyAskTishiNum;
            _cachedView.MyAnswerNum.Tishi = AppManager.Instance.UserData.MyAnswerTishiNum;
            _cachedView.isregister.SetActive(!AppManager.Instance.UserData.IsRegister);
            _cachedView.FansTishiSprite.SetActive(AppManager.Instance.UserData.FansNum > 0);
        }
        public void OnMyFavoriteClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyCollection);
            UserManager.Instance.OpenMyFavoritePanel();
            StatisticsManager.Instance.SendStatiticsData(25, 1);
        }
        public void OnUserLogin()
        {
            // Runs even while the panel is closed, as long as Init has run.
            if (!_isInit)
            {
                return;
            }
            UpdatePanel();
        }
        /// <summary>
        /// 推荐给朋友
        /// </summary>
        public void OnRecommendkHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyShare);
            UserManager.Instance.OpenRecommendPanel();
            StatisticsManager.Instance.SendStatiticsData(23, 1);
        }

        public void OnMemoClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyMemorandum);
            // Opening the memo panel also hides the tip, just as tapping the tip itself does.
            OnClickTishiHandler();
            UserManager.Instance.ReturnMemoPanelType = ReturnMyMemoPanelType.Up;
            UserManager.Instance.OpenMemoPanel();
        }

        public void OnClickRenzhengHandler()
        {
            // openByUserPanel is set before the web view opens a page whose address is built from
            // AppManager.Instance.GameIP.
            UserManager.Instance.openByUserPanel = true;
            UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP+"/realname.html?t=1");
        }
        public void OnClickIntroduction()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlIntroductionPanel>();
        }

        public void OnUserLogout()
        {
            if (!_isInit)
            {
                return;
            }
            UpdatePanel();
        }

        public void OnUserInfoChanged()
        {
            // Unlike login and logout, this change is ignored while the panel is closed.
            if (!_isInit || !_isOpen)
            {
                return;
            }

            UpdatePanel();
        }

        public void OnUserNotice()
        {
            if (!_isInit)
            {
                return;
            }
            UpdateNoticeInfo();
            // Also tells the related-to-me panel's instance to refresh its tip numbers.
            UICtrlRelatedToMePanel.Instance.TipNumRefresh();
        }

        public void OnUpdateUserInfo(UserInfo user)
        {
            if (!_isInit)
            {
                return;
            }
            // Applies only to the signed-in user's id. The new image is stored in UserData first,
            // so UpdatePanel's dvImage branch picks it up.
            if (AppManager.Instance.UserData.UserId == user.userid)
            {
                AppManager.Instance.UserData.OnChangeDvImage(user.newImage);
                UpdatePanel();
            }
        }
        public override void AndroidReturnEvent()
        {
            // The base return handling runs first, and then ShareManager is told about the back
            // press.
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }

        public void OnClickTishiHandler()
        {
            this._cachedView.tishi.gameObject.SetActive(false);
        }

        public void OnMyActivityClickHandler()
        {
        }

        /// <summary>
        /// Each of the eight menu icons follows one rule. An empty name in
        /// AppManager.Instance.UpdateImage shows the built-in sprite; otherwise the material is
        /// loaded into the matching texture and the load callback hides that sprite.
        /// </summary>
        public void UpdateImage()
        {
            // These three badges are hidden on every call, before the null check; only UpdatePanel
            // shows them again.
            _cachedView.ar.gameObject.SetActive(false);
            _cachedView.v.gameObject.SetActive(false);
            _cachedView.rzState.gameObject.SetActive(false);
            // With no UpdateImage data, the badge hiding above is all that happens and every icon
            // keeps its current state.
            if (AppManager.Instance.UpdateImage == null)
            {
                return;
            }
            if (AppManager.Instance.UpdateImage.myMessageImage == string.Empty)
            {
                _cachedView.myMessageSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.myMessageImage, _cachedView.myMessageImage, () =>
                        {
                            _cachedView.myMessageSprite.gameObject.SetActive(false);   
                        });
            }
            if (AppManager.Instance.UpdateImage.myHBImage == string.Empty)
            {
                _cachedView.myHBSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.myHBImage, _cachedView.myHBImage, () =>
                        {
                            _cachedView.myHBSprite.gameObject.SetActive(false);   
                        });
            }
            if (AppManager.Instance.UpdateImage.myAskImage == string.Empty)
            {
                _cachedView.myAskSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.myAskImage, _cachedView.myAskImage, () =>
                        {
                            _cachedView.myAskSprite.gameObject.SetActive(false);   
                        });
            }
            if (AppManager.Instance.UpdateImage.yingkuiImage == string.Empty)
            {
                _cachedView.yingkuiSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.yingkuiImage, _cachedView.yingkuiImage, () =>
                        {
                            _cachedView.yingkuiSprite.gameObject.SetActive(false);   
                        });
            }
            if (AppManager.Instance.UpdateImage.dashangImage == string.Empty)
            {
                _cachedView.dashangSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.dashangImage, _cachedView.dashangImage, () =>
                        {
                            _cachedView.dashangSprite.gameObject.SetActive(false);   
                        });
            }
            if (AppManager.Instance.UpdateImage.memoImage == string.Empty)
            {
                _cachedView.memoSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.memoImage, _cachedView.memoImage, () =>
                        {
                            _cachedView.memoSprite.gameObject.SetActive(false);   
                        });
            }
            if (AppManager.Instance.UpdateImage.prewarnImage == string.Empty)
            {
                _cachedView.prewarnSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.prewarnImage, _cachedView.prewarnImage, () =>
                        {
                            _cachedView.prewarnSprite.gameObject.SetActive(false);   
                        });
            }


            if (AppManager.Instance.UpdateImage.myLikeImage == string.Empty)
            {
                _cachedView.myLikeSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.myLikeImage, _cachedView.myLikeImage, () =>
                        {
                            _cachedView.myLikeSprite.gameObject.SetActive(false);   
                        });
            }
        }
    }
    
    #endregion
}
