/*
 * Singleton hub for user-facing messages. HandlerCommonMsg and InterlocutionCommonMsg close the
 * loading dialog and turn server result codes into a tip text, a Messenger broadcast, or both. The
 * Show methods open dialogs through GUIFrontUIManager. ShowTips hides the web view first, and
 * UICtrlCommonTips broadcasts OnRefurbishWeb when it closes. Public fields are shared with the
 * dialogs: OnSureClickTips is read and then cleared by UICtrlCommonTips, and the notice and update
 * fields are written before their dialogs open.
 */
using System;

namespace E
{
    /// <summary>
    /// 提示管理: 服务器通用消息的提示和通知、提示框、加载中、系统公告、升级提示
    /// </summary>
    public class UITipsManager
    {
        /// <summary>
        /// Created on the first access to Instance and never reset here.
        /// </summary>
        private static UITipsManager _instance;

        public static UITipsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UITipsManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 通用提示框点确定时执行一次
        /// </summary>
        public Action OnSureClickTips;

        /// <summary>
        /// 问答确认框点确定时执行
        /// </summary>
        public Action InterlocutionSure;

        /// <summary>
        /// 系统公告的标题和内容(UICtrlOneButtonMsg显示)
        /// </summary>
        public string NoticeTitleMsg = string.Empty;
        /// <summary>
        /// Overwritten together with NoticeTitleMsg on each AddOneButtonMsg call, so only the
        /// latest notice is kept.
        /// </summary>
        public string OneButtonMsg = string.Empty;

        /// <summary>
        /// 升级说明和下载地址(UICtrlUpdateAppTips显示)
        /// </summary>
        public string AppMsg = string.Empty;
        /// <summary>
        /// Set together with AppMsg by UpdateApp before the update dialog is opened.
        /// </summary>
        public string AppUrl = string.Empty;

        /// <summary>
        /// 服务器通用消息(及本地检查)的结果: 关闭加载提示,显示对应的提示,通知等待结果的界面
        /// </summary>
        public void HandlerCommonMsg(EResult result)
        {
            // The loading dialog is closed first, so every result, success or failure, ends the
            // spinner before any tip opens.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            switch (result)
            {
                // Uses the login/register button group instead of a plain OK.
                case EResult.Unlogin:
                    ShowTips("您还没有登录,请先登录", UICtrlCommonTips.ETipsType.LoginOrRegister);
                    break;
                case EResult.wordLimit:
                    ShowMsg("字数超出限制");
                    break;
                case EResult.DeleteCacheDataSuccess:
                    ShowMsg("清除缓存成功");
                    break;
                case EResult.ActivityCutOff:
                    ShowMsg("该活动已结束");
                    break;
                // A successful login shows no tip and only broadcasts.
                case EResult.LoginSuccess:
                    Messenger.Broadcast("LoginUpdateDashang");
                    Messenger.Broadcast("OnRefurbishWeb");
                    break;
                case EResult.PasswordError:
                    ShowMsg("手机号或密码错误");
                    break;
                case EResult.PhoneNotRegistered:
                    ShowMsg("该手机号还没有注册");
                    break;
                case EResult.PhoneRegistered:
                    ShowMsg("该手机号已经注册");
                    break;
                case EResult.SnsCodeError:
                    ShowMsg("验证码错误");
                    break;
                case EResult.CheckSnsCodeSuccess:
                    Messenger.Broadcast("OnCheckPasswordSuccess");
                    break;
                case EResult.ChangePasswordSuccess:
                    // Closes both find-password screens, the second step and then the first,
                    // before the success tip.
                    GUIFrontUIManager.Instance.CloseUI<UICtrlFindPassword2>(false);
                    GUIFrontUIManager.Instance.CloseUI<UICtrlFindPassword1>(false);
                    ShowMsg("密码修改成功");
                    break;
                case EResult.AddDongtaiSuccess:
                    ShowMsg("发表成功");
                    // The tip is opened before the broadcast, so listeners run while it is already
                    // showing.
                    Messenger.Broadcast("OnAddDongtaiSuccess");
                    break;
                case EResult.CommentSuccess:
                    ShowMsg("评论成功");
                    Messenger.Broadcast("OnCommentSuccess");
                    break;
                case EResult.FeedbackSuccess:
                    ShowMsg("提交成功,感谢您的反馈");
                    break;
                case EResult.CoinNotEnough:
                    ShowMsg("红币不足");
                    break;
                // Any result not listed above, including success codes, falls through to the
                // generic failure text.
                default:
                    ShowMsg("操作失败,请稍后再试");
                    break;
            }
        }

        /// <summary>
        /// 问答、红币相关操作的结果: 更新红币数,显示提示,通知等待结果的界面
        /// </summary>
        public void InterlocutionCommonMsg(PK_SC_InterlocutionCommon msg)
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            // The coin count is overwritten with the server value on every message, before the tip
            // and the broadcasts, so listeners already see the new balance.
            AppManager.Instance.UserData.CoinNum = msg.mycoin;
            // A null or empty TipsContent shows no tip; the broadcast still happens.
            if (!string.IsNullOrEmpty(msg.TipsContent))
            {
                ShowMsg(msg.TipsContent);
            }
            // Types not listed broadcast nothing. AddCoin and SignIn pass changNum as an int
            // payload.
            switch (msg.interlocutionType)
            {
                case Interlocutioncomment.SendQuestion:
                    Messenger.Broadcast("SendQuestionSuccess");
                    break;
                case Interlocutioncomment.AddCoin:
                    Messenger<int>.Broadcast("AddCoinSuccess", msg.changNum);
                    break;
                case Interlocutioncomment.DeleteQuestion:
                    Messenger.Broadcast("DeleteQuestionSuccess");
                    break;
                case Interlocutioncomment.SignIn:
                    Messenger<int>.Broadcast("OnSigiInSuccess", msg.changNum);
                    break;
                case Interlocutioncomment.Dashang:
                    Messenger.Broadcast("DashangArticleSuccess");
                    break;
                case Interlocutioncomment.Exchange:
                    Messenger.Broadcast("ExchangeSuccess");
                    break;
            }
        }

        /// <summary>
        /// 只有确定按钮的提示
        /// </summary>
        public void ShowMsg(string msg)
        {
            ShowTips(msg, UICtrlCommonTips.ETipsType.Sure);
        }

        /// <summary>
        /// 确定/取消的询问,确定时执行OnSureClickTips
        /// </summary>
        public void ShowSureOrCancel(string msg)
        {
            // OnSureClickTips must be assigned before the user presses OK. Cancel clears it
            // without calling it.
            ShowTips(msg, UICtrlCommonTips.ETipsType.SureOrCancel);
        }

        /// <summary>
        /// 问答确认框,确定时执行InterlocutionSure
        /// </summary>
        public void ShowInterlocutionMsg(string msg)
        {
            // If OpenUI returns null, no text is set.
            UICtrlInterlocutionTips tips = GUIFrontUIManager.Instance.OpenUI<UICtrlInterlocutionTips>();
            if (tips != null)
            {
                tips.ShowTips(msg);
            }
        }

        /// <summary>
        /// 显示加载中
        /// </summary>
        public void OpenLoading(string msg)
        {
            // msg is passed both to OpenUI and to ShowLoading.
            UICtrlJiaZaiTips loading = GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>(msg);
            if (loading != null)
            {
                loading.ShowLoading(msg);
            }
        }

        /// <summary>
        /// 网络不可用
        /// </summary>
        public void ShowNetWorkTips()
        {
            UICtrlJiaZaiTips loading = GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            if (loading != null)
            {
                loading.ShowNetWorkTip();
            }
        }

        /// <summary>
        /// 系统公告
        /// </summary>
        public void AddOneButtonMsg(PK_SC_UpdateSystemNoticeMessage msg)
        {
            NoticeTitleMsg = msg.title;
            OneButtonMsg = msg.content;
            // Closing first and then opening makes a notice already on screen reopen with the new
            // title and content.
            GUIFrontUIManager.Instance.CloseUI<UICtrlOneButtonMsg>(true);
            GUIFrontUIManager.Instance.OpenUI<UICtrlOneButtonMsg>();
        }

        /// <summary>
        /// 有新版本
        /// </summary>
        public void UpdateApp(string msg, string url)
        {
            AppMsg = msg;
            AppUrl = url;
            // The message and address are stored before the dialog opens, and UpdateItem is called
            // only when OpenUI returned a controller.
            UICtrlUpdateAppTips tips = GUIFrontUIManager.Instance.OpenUI<UICtrlUpdateAppTips>();
            if (tips != null)
            {
                tips.UpdateItem();
            }
        }

        /// <summary>
        /// 打开提示框;网页盖在界面之上,显示提示时先隐藏,提示关闭后由OnRefurbishWeb重新显示
        /// </summary>
        private void ShowTips(string msg, UICtrlCommonTips.ETipsType type)
        {
            // The web view is hidden before any common tip. UICtrlCommonTips broadcasts
            // OnRefurbishWeb when closed by OK, cancel or close, but not when the user leaves to
            // login or register.
            if (AppManager.Instance.WebView != null)
            {
                AppManager.Instance.WebView.Hide();
            }
            UICtrlCommonTips tips = GUIFrontUIManager.Instance.OpenUI<UICtrlCommonTips>();
            if (tips != null)
            {
                tips.ShowTips(msg, type);
            }
        }
    }
}
