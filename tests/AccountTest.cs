using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    public class AccountTest
    {
        /// <summary>
        /// Reads the code the server recorded for a phone, under the same lock the tests take when
        /// they change server data while the app runs; call it only after the send-code tap for
        /// that phone, since that is what creates the entry.
        /// </summary>
        static string SmsCode(AppRun run, string phone)
        {
            lock (run.Server.Data)
            {
                return run.Server.Data.SmsCodes[phone];
            }
        }

        [Fact]
        public void LogInShowsMyPageAndIsRememberedAtTheNextStart()
        {
            using (AppRun run = new AppRun())
            {
                // A user with at least one follow, so the follow-count label checked below cannot
                // pass with an empty count of zero.
                User user = run.Server.Data.Users.First(u => u.Follows.Count > 0);

                string screen = run.Login(user);

                // Prefixing the view header makes the name label the first line of the user-info
                // view, not a NameLabel found elsewhere on screen.
                Assert.Contains("UIViewUserInfo#1\n" + Label("NameLabel", user.Name), screen);
                Assert.Contains(Label("introduction", "简介：" + user.Intro), screen);
                Assert.Contains(Label("AttentionNumLabel", user.Follows.Count.ToString()), screen);
                Assert.DoesNotContain("UIViewLogin#1", screen);

                // After the restart no login step runs, so reaching the user-info page through the
                // My tab proves the login was kept across starts.
                run.Restart();
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                Assert.Contains("UIViewUserInfo#1\n" + Label("NameLabel", user.Name), run.Run("show"));
            }
        }

        [Fact]
        public void LogInFromTheNotLoggedInTipClosesTheFullScreenLogin()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[1];
                // Starts logged out, so the My-news button shows the not-logged-in tip; its login
                // button opens the full-screen UIViewLogin2, which must be gone after a successful
                // submit.
                run.Run("tap UIViewMarketIndexPanel.OnClickMyNewsButton");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                run.Run("tap UIViewCommonTips.OnToLogin");
                run.Run("type UIViewLogin2.PhoneInput " + user.Phone);
                run.Run("type UIViewLogin2.PasswordInput " + user.Password);
                run.Run("tap UIViewLogin2.OnSubmit");
                Assert.DoesNotContain("UIViewLogin2", run.Run("show"));

                // The My tab then shows this user's page, which confirms the full-screen login
                // really logged in and did not only close.
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                Assert.Contains(Label("NameLabel", user.Name), run.Run("show"));
            }
        }

        [Fact]
        public void RegisterFromTheFullScreenLoginClosesIt()
        {
            using (AppRun run = new AppRun())
            {
                // Same route to the full-screen login as the test above, then on to its register
                // page.
                run.Run("tap UIViewMarketIndexPanel.OnClickMyNewsButton");
                run.Run("tap UIViewCommonTips.OnToLogin");
                run.Run("tap UIViewLogin2.OnRegisterClickHandler");
                // A phone that the name and password checks later register; the code is read from
                // the server only after the send-code tap below.
                run.Run("type UIViewRegister2.PhoneNoInput 13900000008");
                run.Run("tap UIViewRegister2.OnSendSNSMsgHandler");
                run.Run("type UIViewRegister2.UsernameInput 新邮友");
                run.Run("type UIViewRegister2.PasswordInput pw8888");
                run.Run("type UIViewRegister2.CodeInput " + SmsCode(run, "13900000008"));
                run.Run("tap UIViewRegister2.OnSubmit");
                string screen = run.Run("show");
                Assert.DoesNotContain("UIViewLogin2", screen);
                // Both the register page and the login page it came from must be closed once
                // registration succeeds.
                Assert.DoesNotContain("UIViewRegister2", screen);

                run.Run("tap UIViewMainTag.OnMyClickHandler");
                Assert.Contains("UIViewUserInfo#1\n" + Label("NameLabel", "新邮友"), run.Run("show"));
            }
        }

        [Fact]
        public void WrongPasswordOrUnknownPhoneGetsTheServersMessage()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];

                // Appending "0" to the real password makes it wrong while the phone stays known;
                // the login page must remain open under the tip.
                string screen = run.Login(user.Phone, user.Password + "0");
                Assert.Contains(Label("TipsLabel", "手机号或密码错误"), screen);
                Assert.Contains("UIViewLogin#1", screen);

                // The tip is dismissed before typing again; only the phone is replaced, so the
                // wrong password is still in its field for the second submit.
                run.Run("tap UIViewCommonTips.OnSureClick");
                // A phone that the seed data is expected not to contain, giving the not-registered
                // tip.
                run.Run("type UIViewLogin.PhoneNoInput 13700000000");
                run.Run("tap UIViewLogin.OnSubmit");
                Assert.Contains(Label("TipsLabel", "该手机号还没有注册"), run.Run("show"));
            }
        }

        [Fact]
        public void LogOutShowsTheLoginPageAndTheNextStartIsLoggedOut()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);

                run.Run("tap UIViewUserInfo.OnSettingClickHandler");
                // Logging out from settings must land on the login page and drop the user-info
                // page.
                run.Run("tap UIViewSetting.OnLogout");
                string screen = run.Run("show");
                Assert.Contains("UIViewLogin#1", screen);
                Assert.DoesNotContain("UIViewUserInfo", screen);

                // After the restart the My tab still shows the login page, so the logout was kept
                // as well.
                run.Restart();
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                Assert.Contains("UIViewLogin#1", run.Run("show"));
            }
        }

        [Fact]
        public void RegisterWithTheSmsCodeLogsTheNewUserIn()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                run.Run("tap UIViewLogin.OnRegisterClickHandler");
                run.Run("type UIViewRegister.PhoneNoInput 13900000009");
                run.Run("tap UIViewRegister.OnSendSNSMsgHandler");
                // The code button must show a countdown between 170 and 179, so the countdown has
                // started and has not run down far by the time of the dump.
                Assert.Matches("CodeButton EasyImageButton \"17[0-9]后重新获得\"", run.Run("show"));

                run.Run("type UIViewRegister.UsernameInput 新邮友");
                run.Run("type UIViewRegister.PasswordInput pw9999");
                run.Run("type UIViewRegister.CodeInput " + SmsCode(run, "13900000009"));
                run.Run("tap UIViewRegister.OnSubmit");

                string screen = run.Run("show");
                Assert.Contains("UIViewUserInfo#1\n" + Label("NameLabel", "新邮友"), screen);
                // Checks the password the server stored, not only that the screen changed.
                Assert.Equal("pw9999", run.Server.Data.UserByPhone("13900000009").Password);
            }
        }

        [Fact]
        public void RegisterTipsForATakenPhoneAWrongCodeAndEmptyFields()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                run.Run("tap UIViewLogin.OnRegisterClickHandler");
                // A phone already in the seed data, so asking for a code gives the
                // already-registered tip.
                run.Run("type UIViewRegister.PhoneNoInput " + run.Server.Data.Users[0].Phone);
                run.Run("tap UIViewRegister.OnSendSNSMsgHandler");
                Assert.Contains(Label("TipsLabel", "该手机号已经注册"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");

                // No code was sent for this phone and name, password and code are empty, so submit
                // gives the generic failure tip.
                run.Run("type UIViewRegister.PhoneNoInput 13900000009");
                run.Run("tap UIViewRegister.OnSubmit");
                Assert.Contains(Label("TipsLabel", "操作失败,请稍后再试"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");

                run.Run("type UIViewRegister.UsernameInput 新邮友");
                run.Run("type UIViewRegister.PasswordInput pw9999");
                // A code that was never sent, so the wrong-code tip appears, the register page
                // stays open and no user is created on the server.
                run.Run("type UIViewRegister.CodeInput 000000");
                run.Run("tap UIViewRegister.OnSubmit");
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "验证码错误"), screen);
                Assert.Contains("UIViewRegister#1", screen);
                Assert.Null(run.Server.Data.UserByPhone("13900000009"));
            }
        }

        [Fact]
        public void ResetPasswordWithTheSmsCodeLetsTheNewPasswordLogIn()
        {
            using (AppRun run = new AppRun())
            {
                // The same user as the next test, whose password this test changes; each test has
                // its own AppRun, so the change does not carry over.
                User user = run.Server.Data.Users[2];
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                run.Run("tap UIViewLogin.OnForgetPasswordHandler");
                run.Run("type UIViewFindPassword1.PhoneNoInput " + user.Phone);
                run.Run("tap UIViewFindPassword1.OnGetPhoneNoCode");
                Assert.Matches("CodeButton EasyImageButton \"17[0-9]后重新获得\"", run.Run("show"));

                run.Run("type UIViewFindPassword1.CodeInput " + SmsCode(run, user.Phone));
                // A correct code moves on to the second page, where both password fields must
                // match.
                run.Run("tap UIViewFindPassword1.OnSubmit");
                run.Run("type UIViewFindPassword2.PasswordInput1 newpw1");
                run.Run("type UIViewFindPassword2.PasswordInput2 newpw1");
                run.Run("tap UIViewFindPassword2.OnSubmit");
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "密码修改成功"), screen);
                // Success closes both reset pages and leaves only the success tip.
                Assert.DoesNotContain("UIViewFindPassword", screen);

                run.Run("tap UIViewCommonTips.OnSureClick");
                // Logging in with the new password after dismissing the tip proves the server
                // changed it.
                Assert.Contains(Label("NameLabel", user.Name), run.Login(user.Phone, "newpw1"));
            }
        }

        [Fact]
        public void ResetPasswordTipsForAWrongCodeAndEmptyOrDifferentPasswords()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[2];
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                run.Run("tap UIViewLogin.OnForgetPasswordHandler");
                run.Run("type UIViewFindPassword1.PhoneNoInput " + user.Phone);
                run.Run("tap UIViewFindPassword1.OnGetPhoneNoCode");
                // A wrong code keeps the first reset page; the second page must not open.
                run.Run("type UIViewFindPassword1.CodeInput 000000");
                run.Run("tap UIViewFindPassword1.OnSubmit");
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "验证码错误"), screen);
                Assert.DoesNotContain("UIViewFindPassword2", screen);

                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("type UIViewFindPassword1.CodeInput " + SmsCode(run, user.Phone));
                run.Run("tap UIViewFindPassword1.OnSubmit");
                // Submitting with both password fields empty gives the empty-password tip.
                run.Run("tap UIViewFindPassword2.OnSubmit");
                Assert.Contains(Label("TipsLabel", "密码不能为空"), run.Run("show"));

                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("type UIViewFindPassword2.PasswordInput1 newpw1");
                run.Run("type UIViewFindPassword2.PasswordInput2 newpw2");
                run.Run("tap UIViewFindPassword2.OnSubmit");
                Assert.Contains(Label("TipsLabel", "两次密码不一致"), run.Run("show"));
                // Two different passwords give the mismatch tip and the stored password stays
                // unchanged.
                Assert.NotEqual("newpw1", user.Password);
            }
        }

        [Fact]
        public void MyPageShowsMyBadgesCountsAndRedDots()
        {
            using (AppRun run = new AppRun(data =>
            {
                // Setup for the red dots: one new question by this user with one answer from
                // Users[0], and two replies to an answer this user gave elsewhere, so the ask
                // badge must read 1 and the answer badge 2.
                User v = data.Users.First(u => u.Dl > 0 && u.Answerer && u.Renzheng == 2);
                data.Questions.Add(new Question { Id = 6100, UserId = v.Id, Content = "新问题", Answers = { new Answer { Id = 7100, UserId = data.Users[0].Id, Content = "新回答" } } });
                Question answered = data.Questions.First(q => q.Answers.Any(a => a.UserId == v.Id));
                int answer = answered.Answers.First(a => a.UserId == v.Id).Id;
                answered.Answers.Add(new Answer { Id = 7101, UserId = data.Users[0].Id, Content = "回复一", ReplyTo = answer });
                answered.Answers.Add(new Answer { Id = 7102, UserId = data.Users[1].Id, Content = "回复二", ReplyTo = answer });
            }))
            {
                // The same predicate on the same seed data finds the user the setup lambda edited.
                User user = run.Server.Data.Users.First(u => u.Dl > 0 && u.Answerer && u.Renzheng == 2);

                string screen = run.Login(user);

                // The sprites right after the name reflect the user's level (v plus Dl), the
                // answerer flag (ar) and real-name state 2 (realname2), in that order.
                Assert.Contains(Label("NameLabel", user.Name) + "\n  v UISprite \"v" + user.Dl + "\"\n  ar UISprite\n  rzState UISprite \"realname2\"", screen);
                Assert.Contains(Label("rzLabel", "[fea001]已认证"), screen);
                Assert.Contains(Label("duration", "[fea001ff]" + user.RegisterDays + "[e2e2e2ff]天"), screen);
                Assert.Contains(Label("DongtaiNumLabel", run.Server.Data.Posts.Count(p => p.UserId == user.Id).ToString()), screen);
                // Fans are counted as the users whose follow list contains this user's id, the
                // same rule the fans list below relies on.
                Assert.Contains(Label("FansNumLabel", run.Server.Data.Users.Count(u => u.Follows.Contains(user.Id)).ToString()), screen);
                Assert.Contains("  myanswer Transform", screen);
                Assert.Contains("  FansTishiSprite GameObject", screen);
                Assert.Contains("  MyAskNum UIViewMainTagTishi\n    TishiLabel UILabel \"1\"\n  MyAnswerNum UIViewMainTagTishi\n    TishiLabel UILabel \"2\"", screen);
            }
        }

        [Fact]
        public void EveryEntryOfMyPageOpensItsPage()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                // Each row holds the My-page tap handler, the view it opens and that view's own
                // return handler.
                string[][] subPages =
                {
                    new[] { "OnPreWarningHandler", "UIViewPrewarningPanel", "OnReturnClickHandler" },
                    new[] { "OnMyFavoriteClickHandler", "UIViewMyFavorite", "OnReturnHandler" },
                    new[] { "OnGetMessageClickHandler", "UIViewRelatedToMePanel", "OnReturnHandler" },
                    new[] { "OnMyAskClickHandler", "UIViewMyAskPanel", "OnReturnClickHandler" },
                    new[] { "OnMyAnswerClickHandler", "UIViewMyAskPanel", "OnReturnClickHandler" },
                    new[] { "OnMyDongtaiClickHandler", "UIViewMyDongtaiListPanel", "OnReturnHandler" },
                    new[] { "OnMyLikeClickHandler", "UIViewMeLikeListPanel", "OnReturnHandler" },
                    new[] { "OnMemoClickHandler", "UIViewGetMyMemoPanel", "OnReturnClickHandler" },
                    new[] { "OnChangeImageClickHandler", "UIViewChooseImagePanel", "OnReturnClickHandler" },
                    new[] { "OnSettingClickHandler", "UIViewSetting", "OnReturnClickHandler" },
                };
                // Each page is opened twice: first closed by its return handler, then by a right
                // swipe, and both ways must lead back to the user-info page.
                foreach (string[] page in subPages)
                {
                    run.Run("tap UIViewUserInfo." + page[0]);
                    Assert.Contains(page[1] + "#1", run.Run("show"));
                    run.Run("tap " + page[1] + "." + page[2]);
                    Assert.Contains("UIViewUserInfo#1", run.Run("show"));
                    run.Run("tap UIViewUserInfo." + page[0]);
                    run.Run("swipe right");
                    string screen = run.Run("show");
                    Assert.DoesNotContain(page[1] + "#1", screen);
                    Assert.Contains("UIViewUserInfo#1", screen);
                }
                // Pages checked only for opening; none is closed, so each later tap still has to
                // reach the user-info page's handler.
                string[][] frontPages =
                {
                    new[] { "OnMyCoinClickHandler", "UIViewMyCoinPanel" },
                    new[] { "OnClickProfitLossHandler", "UIViewMySelfprofitPanel" },
                    new[] { "OnClickDashangHandler", "UIViewDaShangMePanel" },
                    new[] { "OnRecommendkHandler", "UIViewRecommend" },
                    new[] { "OnAboutUsClickHanlder", "UIViewAboutUs" },
                    new[] { "OnSendCommentClickHandler", "UIViewProposalPanel" },
                    new[] { "OnClickIntroduction", "UIViewIntroductionPanel" },
                    new[] { "OnAttentionListClickHandler", "UIViewUserAttentionList" },
                    new[] { "OnClickRenzhengHandler", "UIViewUniWebView" },
                    new[] { "OnClickMyActivity", "UIViewInformationArticle" },
                    new[] { "OnGetMeMessageClickHandler", "UIViewGetMyMessagepanel" },
                };
                foreach (string[] page in frontPages)
                {
                    run.Run("tap UIViewUserInfo." + page[0]);
                    Assert.Contains(page[1] + "#1", run.Run("show"));
                }
            }
        }

        [Fact]
        public void IntroductionCountsTheTextAndMyPageShowsItAfterSubmit()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnClickIntroduction");
                run.Run("type UIViewIntroductionPanel.ContentInput 只收生肖票");
                // Five characters typed give a count of 5 out of the 50 limit.
                Assert.Contains(Label("contentNum", "[999999FF](5/50)"), run.Run("show"));

                run.Run("tap UIViewIntroductionPanel.OnSubmitClickHandler");

                string screen = run.Run("show");
                Assert.DoesNotContain("UIViewIntroductionPanel", screen);
                Assert.Contains(Label("introduction", "简介：只收生肖票"), screen);
                Assert.Equal("只收生肖票", user.Intro);
            }
        }

        [Fact]
        public void IntroductionOverFiftyCharactersGetsTheWordLimitTip()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                string intro = user.Intro;
                // Fifty-one characters, one over the limit.
                string text = new string('邮', 51);
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnClickIntroduction");
                run.Run("type UIViewIntroductionPanel.ContentInput " + text);
                run.Run("tap UIViewIntroductionPanel.OnSubmitClickHandler");

                string screen = run.Run("show");
                // Over the limit the count turns red, the limit tip shows, the panel stays open
                // and the stored intro is unchanged.
                Assert.Contains(Label("contentNum", "[999999FF]([FF3838FF]51[999999FF]/50)"), screen);
                Assert.Contains(Label("TipsLabel", "字数超出限制"), screen);
                Assert.Contains("UIViewIntroductionPanel#1", screen);
                Assert.Equal(intro, user.Intro);
            }
        }

        [Fact]
        public void ChosenAvatarShowsOnMyPageAndUploadOpensItsWebPage()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnChangeImageClickHandler");
                // The chooser lists at least 24 items, and item 24 shows image 36 with an empty
                // name label.
                Assert.Contains("UIViewItemChooseImage#24\n  GoodsNameLabel UILabel \"\"\n  Image UISprite \"36UserIcon\"", run.Run("show"));

                // In this data the third item maps to image 15, which the page and the stored user
                // must then show.
                run.Run("tap UIViewItemChooseImage#3");

                string screen = run.Run("show");
                Assert.Contains("UIViewUserInfo#1", screen);
                Assert.Contains("UserImage UISprite \"15UserIcon\"", screen);
                Assert.Equal(15, user.Image);

                run.Run("tap UIViewUserInfo.OnChangeImageClickHandler");
                // Uploading a custom picture opens a web page on the server rather than a native
                // view.
                run.Run("tap UIViewChooseImagePanel.OnLoadClickHandler");
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/mobile/change_head.jsp\"", run.Run("show"));
            }
        }

        [Fact]
        public void SettingsShowTheVersionAndClearTheCache()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnSettingClickHandler");
                string screen = run.Run("show");
                // Only the format is checked: a dotted version number and a cache size in M.
                Assert.Matches("projectId UILabel \"当前版本：[0-9.]+\"", screen);
                Assert.Matches("cachSize UILabel \"[0-9.]+M\"", screen);

                // Clearing the cache must set the shown size to 0M and show the success tip.
                run.Run("tap UIViewSetting.DeleteCacheData");
                screen = run.Run("show");
                Assert.Contains(Label("cachSize", "0M"), screen);
                Assert.Contains(Label("TipsLabel", "清除缓存成功"), screen);

                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("tap UIViewSetting.OnAboutUsClickHanlder");
                Assert.Contains("UIViewAboutUs#1", run.Run("show"));
                run.Run("tap UIViewAboutUs.OnReturnClickHandler");
                run.Run("tap UIViewSetting.OnSendCommentClickHandler");
                Assert.Contains("UIViewProposalPanel#1", run.Run("show"));
            }
        }

        [Fact]
        public void AboutPagesOpenFromTheLoginPageAndBackClosesThem()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                // Pairs of the login page's handler and the about page it opens; back must close
                // each and return to the login page.
                foreach (string[] page in new[] { new[] { "OnAboutHBClickHandler", "UIViewAboutHB" }, new[] { "OnAboutUsClickHanlder", "UIViewAboutUs" } })
                {
                    run.Run("tap UIViewLogin." + page[0]);
                    Assert.Contains(page[1] + "#1", run.Run("show"));
                    run.Run("back");
                    string screen = run.Run("show");
                    Assert.DoesNotContain(page[1], screen);
                    Assert.Contains("UIViewLogin#1", screen);
                }
            }
        }

        [Fact]
        public void FeedbackIsStoredByTheServerAndEmptyTextIsNotSent()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                run.Run("tap UIViewLogin.OnSendCommentClickHandler");
                // Submitting with empty text must neither store feedback on the server nor show
                // any tip.
                run.Run("tap UIViewProposalPanel.OnSubmitClickHandler");
                Assert.Empty(run.Server.Data.Feedbacks);
                Assert.DoesNotContain("UIViewCommonTips", run.Run("show"));
                Assert.DoesNotContain("sucessTips", run.Run("show"));

                run.Run("type UIViewProposalPanel.ContentInput 希望增加夜间模式");
                run.Run("tap UIViewProposalPanel.OnSubmitClickHandler");

                Assert.Contains(Label("TipsLabel", "提交成功,感谢您的反馈"), run.Run("show"));
                // Exactly one feedback entry, with the typed text, must reach the server.
                Assert.Equal("希望增加夜间模式", run.Server.Data.Feedbacks.Single().Content);
            }
        }

        [Fact]
        public void RecommendShowsMyQrCodeAndSharesTheApp()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnRecommendkHandler");

                // The QR image is loaded from a server path built from the user's id and a 200x200
                // size.
                Assert.Contains("texture UITexture \"" + run.Server.BaseUrl + "/img/qr/" + user.Id + "_200x200.png\"", run.Run("show"));

                run.Run("tap UIViewRecommend.OnShareClickHandler");
                // Regex.Escape keeps the dots and the question mark of the invite URL literal; the
                // trailing & requires more query parameters after userid.
                Assert.Matches("ShareSheet .*url=\"" + Regex.Escape(run.Server.BaseUrl + "/invite.html?userid=" + user.Id) + "&", run.Run("show"));
            }
        }

        [Fact]
        public void FansAndFollowsListsFollowAndUnfollowWithTheConfirm()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[1];
                // Users[1] is expected to have fans in the seed data, and the fans red dot must
                // show at login.
                User[] fans = run.Server.Data.Users.Where(u => u.Follows.Contains(user.Id)).ToArray();
                Assert.Contains("  FansTishiSprite GameObject", run.Login(user));
                run.Run("tap UIViewUserInfo.OnFansListClickHandler");
                string screen = run.Run("show");
                Assert.Contains(Label("TitleLabel", "粉丝") + "\n" + Label("AttentionNumLabel", "共有" + fans.Length + "粉丝"), screen);
                Assert.All(fans, fan => Assert.Contains(Label("NameLabel", fan.Name), screen));

                // The name on the first list row identifies which fan that row belongs to.
                string name = Text(screen, "UIViewItemUserInfo#1", "NameLabel");
                User fan = fans.Single(u => u.Name == name);
                run.Run("tap UIViewItemUserInfo#1.OnGuanzhuClickHandler");
                // After following back, the follow-state object shown in row 1 before row 2 starts
                // must be the one for an existing follow, and the server's follow list gains the
                // fan.
                Assert.Matches("UIViewItemUserInfo#1\n(  .*\n)*  QuxiaoGuanzhuGo GameObject\nUIViewItemUserInfo#2", run.Run("show"));
                Assert.Contains(fan.Id, user.Follows);

                // Unfollowing asks for confirmation; only after the confirm tap does the row
                // switch back and the server drop the fan.
                run.Run("tap UIViewItemUserInfo#1.OnCancelGuanzhuClickHandler");
                Assert.Contains(Label("TipsLabel", "确定不再关注TA？"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");
                Assert.Matches("UIViewItemUserInfo#1\n(  .*\n)*  GuanzhuGo GameObject\nUIViewItemUserInfo#2", run.Run("show"));
                Assert.DoesNotContain(fan.Id, user.Follows);

                run.Run("back");
                // Having opened the fans list clears the fans red dot on the user-info page.
                Assert.DoesNotContain("FansTishiSprite", run.Run("show"));
                run.Run("tap UIViewUserInfo.OnAttentionListClickHandler");
                screen = run.Run("show");
                Assert.Contains(Label("TitleLabel", "关注") + "\n" + Label("AttentionNumLabel", "共关注" + user.Follows.Count + "人"), screen);
                Assert.Contains(Label("NameLabel", run.Server.Data.UserById(user.Follows[0]).Name), screen);
                run.Run("tap UIViewItemUserInfo#1.OnCancelGuanzhuClickHandler");
                run.Run("tap UIViewCommonTips.OnSureClick");
                // Dragging down reloads the list, whose count must match the follow list after the
                // unfollow.
                run.Run("drag UIViewUserAttentionList.ScrollView down");
                Assert.Contains(Label("AttentionNumLabel", "共关注" + user.Follows.Count + "人"), run.Run("show"));
                run.Run("back");
                // View limits the check to the user-info page, so the follow count shown there
                // must also reflect the unfollow.
                Assert.Contains(Label("AttentionNumLabel", user.Follows.Count), View(run.Run("show"), "UIViewUserInfo#1"));
            }
        }

        [Fact]
        public void FansListLoadsMorePullsNewFansAndKeepsItsPlaceAfterAProfile()
        {
            using (AppRun run = new AppRun(data =>
            {
                // Adds 25 fans of Users[1] with ids 2000 to 2024 and phones such as 13700001000
                // for i = 0, appended after the seed users.
                for (int i = 0; i < 25; i++)
                {
                    data.Users.Add(new User { Id = 2000 + i, Phone = "1370000" + (1000 + i), Name = "粉丝" + i, Follows = { data.Users[1].Id } });
                }
            }))
            {
                User user = run.Server.Data.Users[1];
                // The first user who does not yet follow Users[1], later made a fan on the server
                // to test pull-to-refresh.
                User newcomer = run.Server.Data.Users.First(u => u.Id != user.Id && !u.Follows.Contains(user.Id));
                User firstFan = run.Server.Data.Users.First(u => u.Follows.Contains(user.Id));
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnFansListClickHandler");
                string screen = run.Run("show");
                // The last added fan is shown and the first fan is not, so the list starts from
                // the newest and does not show all fans at once.
                Assert.Contains(Label("NameLabel", "粉丝24"), screen);
                Assert.DoesNotContain(Label("NameLabel", firstFan.Name), screen);

                // Two upward drags load more rows until the first fan appears; the last added fan
                // then no longer appears in the dump.
                run.Run("drag UIViewUserAttentionList.ScrollView up");
                run.Run("drag UIViewUserAttentionList.ScrollView up");
                screen = run.Run("show");
                Assert.Contains(Label("NameLabel", firstFan.Name), screen);
                Assert.DoesNotContain(Label("NameLabel", "粉丝24"), screen);

                // Opening a fan's profile and returning must keep the list at the same place.
                run.Run("tap UIViewItemUserInfo#1.OnClickHandler");
                Assert.Contains("UIViewOtherUserInfo#1", run.Run("show"));
                run.Run("tap UIViewOtherUserInfo.OnReturnClickHandler");
                screen = run.Run("show");
                Assert.DoesNotContain("UIViewOtherUserInfo", screen);
                Assert.Contains(Label("NameLabel", firstFan.Name), screen);
                Assert.DoesNotContain(Label("NameLabel", "粉丝24"), screen);

                // A server-side change while the app runs, so it takes the data lock.
                lock (run.Server.Data)
                {
                    run.Server.Data.Follow(newcomer, user.Id, true);
                }
                // Dragging down pulls the list again, and the new fan must appear.
                run.Run("drag UIViewUserAttentionList.ScrollView down");
                Assert.Contains(Label("NameLabel", newcomer.Name), run.Run("show"));
            }
        }

        [Fact]
        public void AnotherUsersPageShowsTheirInfoAndPostsAndFollowsWithTheConfirm()
        {
            using (AppRun run = new AppRun())
            {
                User me = run.Server.Data.Users[0];
                run.Login(me);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                // The second entry of the popular list opens another user's page; the user is
                // found by the name shown there.
                run.Run("tap UIViewMarketIndexPanel.StampsPopularList[1]");
                string screen = run.Run("show");
                string name = Text(screen, "UIViewOtherUserInfo#1", "NameLabel");
                User user = run.Server.Data.Users.Single(u => u.Name == name);
                int fans = run.Server.Data.Users.Count(u => u.Follows.Contains(user.Id));
                // The seed data is expected to have Users[0] already following this user, which is
                // why the unfollow button is shown.
                Assert.Contains(user.Id, me.Follows);
                Assert.Contains("  v UISprite \"v" + user.Dl + "\"", screen);
                Assert.Contains(Label("introduction", "简介：" + user.Intro), screen);
                Assert.Contains(Label("GuanzhuNumLabel", user.Follows.Count.ToString()) + "\n" + Label("FensiNumLabel", fans.ToString()), screen);
                Assert.Contains(Label("DongtaiNumLabel", "动态(" + run.Server.Data.Posts.Count(p => p.UserId == user.Id) + ")"), screen);
                Assert.Contains(Label("SelfOptionNumLabel", user.Options.Count.ToString()), screen);
                // Each of the user's posts must show at least its first four title characters, so
                // titles under four characters would make Substring throw.
                Assert.All(run.Server.Data.Posts.Where(p => p.UserId == user.Id), p => Assert.Contains(p.Title.Substring(0, 4), screen));
                Assert.Contains("  CancelGuanzhuGo GameObject", screen);
                Assert.Contains(Label("profitNum", "模拟盈亏"), screen);
                // The simulated profit label is shown but the all-price label is not.
                Assert.DoesNotContain(Label("allprice", ""), screen);

                run.Run("tap UIViewOtherUserInfo.OnCancelGuanzhuClickHandler");
                Assert.Contains(Label("TipsLabel", "确定不再关注TA？"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");
                screen = run.Run("show");
                // After the confirmed unfollow the fans count drops by one and the follow button
                // returns; following again restores the count.
                Assert.Contains(Label("FensiNumLabel", (fans - 1).ToString()), screen);
                Assert.Contains("  GuanzhuGo GameObject", screen);
                Assert.DoesNotContain(user.Id, me.Follows);

                run.Run("tap UIViewOtherUserInfo.OnGuanzhuClickHandler");
                Assert.Contains(Label("FensiNumLabel", fans.ToString()), run.Run("show"));
                // The fans list opened from this page must agree with the restored count.
                run.Run("tap UIViewOtherUserInfo.OnFansListClickHandler");
                Assert.Contains(Label("AttentionNumLabel", "共有" + fans + "粉丝"), run.Run("show"));

                run.Run("back");
                // After going back, OnOtherUserTalking must close the other user's page and show
                // the logged-in user's own page.
                run.Run("tap UIViewOtherUserInfo.OnOtherUserTalking");
                screen = run.Run("show");
                Assert.DoesNotContain("UIViewOtherUserInfo", screen);
                Assert.Contains("UIViewUserInfo#1\n" + Label("NameLabel", me.Name), screen);
            }
        }

        [Fact]
        public void AnotherUsersPostsLoadMoreAndFollowingNeedsLogin()
        {
            using (AppRun run = new AppRun(data =>
            {
                for (int i = 0; i < 25; i++)
                {
                    // Adds 25 posts for Users[1]; MinutesAgo grows with i, so post 0 (100 minutes
                    // ago) is the newest and post 24 (124) the oldest.
                    data.Posts.Add(new Post { Id = 9000 + i, UserId = data.Users[1].Id, Type = 3, Title = "帖子" + i, Content = "内容" + i, MinutesAgo = 100 + i });
                }
            }))
            {
                run.Run("tap UIViewMarketIndexPanel.StampsPopularList[1]");
                string screen = run.Run("show");
                // The newest post is shown first and the oldest is not yet loaded.
                Assert.Contains(Label("ContentLabel", "帖子0"), screen);
                Assert.DoesNotContain(Label("ContentLabel", "帖子24"), screen);

                // Two upward drags load more until the oldest post appears.
                run.Run("drag UIViewOtherUserInfo.ScrollView up");
                run.Run("drag UIViewOtherUserInfo.ScrollView up");
                Assert.Contains(Label("ContentLabel", "帖子24"), run.Run("show"));

                // Nobody is logged in, so following gives the not-logged-in tip instead.
                run.Run("tap UIViewOtherUserInfo.OnGuanzhuClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("tap UIViewOtherUserInfo.OnReturnClickHandler");
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                // Searches for the user AppRun.Newcomer picks and opens the first result.
                run.Run("type UIViewSearchPanel.searchInput " + AppRun.Newcomer(run.Server.Data).Name);
                run.Run("tap UIViewSearchPanel.OnSearchTextChange");
                run.Run("tap UIViewSearchUserItem#1");
                screen = run.Run("show");
                // That user's page must show zero posts and leave no UIViewJiaZaiTips view on
                // screen.
                Assert.Contains(Label("DongtaiNumLabel", "动态(0)"), screen);
                Assert.DoesNotContain("UIViewJiaZaiTips", screen);
            }
        }

        [Fact]
        public void RealNamePageOpensAndClosingItRefreshesMyPage()
        {
            using (AppRun run = new AppRun())
            {
                // A user with real-name state 0, whose page shows the not-verified label.
                User user = run.Server.Data.Users.First(u => u.Renzheng == 0);
                run.Login(user);
                Assert.Contains(Label("rzLabel", "[ababab]未认证"), run.Run("show"));
                run.Run("tap UIViewUserInfo.OnClickRenzhengHandler");
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/realname.html?t=1\"", run.Run("show"));

                // The server changes the state while the web page is open, so the data lock is
                // taken.
                lock (run.Server.Data)
                {
                    user.Renzheng = 1;
                }
                // Returning from the web page refreshes the My page, so it must now show the
                // in-progress label for state 1.
                run.Run("page return");

                string screen = run.Run("show");
                Assert.DoesNotContain("WebView", screen);
                Assert.Contains(Label("rzLabel", "[fea001]认证中..."), screen);
            }
        }

        [Fact]
        public void MyActivityRowOfAWebAdOpensItsPage()
        {
            using (AppRun run = new AppRun(data =>
            {
                // Single requires exactly one small ad with small type 3; it is made a web ad
                // (type 3) whose param is a path on the server.
                Activity ad = data.Activities.Single(a => a.Slot == "small" && a.SmallType == 3);
                ad.Type = 3;
                ad.Param = "/hw.html?id=" + ad.Id;
            }))
            {
                User user = run.Server.Data.Users[0];
                Activity ad = run.Server.Data.Activities.Single(a => a.Slot == "small" && a.SmallType == 3);
                Assert.Contains(Label("activityLabel", ad.Title), run.Login(user));

                run.Run("tap UIViewUserInfo.OnClickMyActivity");

                // The web page URL is the server's base URL followed by the ad's param.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + ad.Param + "\"", run.Run("show"));
            }
            // A second run with those ads removed: the user-info page must then contain no
            // activity row at all.
            using (AppRun run = new AppRun(data => data.Activities.RemoveAll(a => a.Slot == "small" && a.SmallType == 3)))
            {
                Assert.DoesNotContain("activity", View(run.Login(run.Server.Data.Users[0]), "UIViewUserInfo#1"));
            }
        }
    }
}
