/*
 * Coordinates the comment screens for one target at a time. A target is a content type plus a
 * numeric parameter, and together they key the comment list, the send request and the Dashang
 * update filter. Open selects the list sub-panel, and ChangePanel closes the current sub-panel
 * under GUIFrontUIManager before opening the next one. The three-argument ChangeCommentPanel
 * records the target, reply id and reply flag that SendComment later passes to CommentData, then
 * opens a web page for that target. While open, swipe and Android-return events are forwarded to
 * _curOpenPanel, and a comment-success event closes the input panel.
 */
using E;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// View type paired with CommentManager through UICtrlViewRelateBase; it declares no members of its
/// own.
/// </summary>
public class UIViewCommentManager : UIViewBase
{
    
}

namespace E
{
    [UICtrlBase]
    public class CommentManager : UICtrlViewRelateBase<UIViewCommentManager>
    {
        /// <summary>
        /// Sub-panel that receives forwarded swipe and Android-return events. It is assigned only
        /// when the list panel opens and is set to null while the comment input panel is shown.
        /// </summary>
        public UICtrlBase _curOpenPanel;

        private static CommentManager _instance;

        /// <summary>
        /// Fetched from GUIManager on first access and cached, so later reads return the same
        /// controller.
        /// </summary>
        public static CommentManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = GUIManager.Instance.GetUI<CommentManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Together with _curCommentPara, this is the current target. It keys CurCommentsList and
        /// SendComment and filters UpdateDashangInfo.
        /// </summary>
        private EContentType _curCommentType;
        private int _curCommentPara;

        /// <summary>
        /// Reply flag passed on to CommentData.SendComment; only the three-argument
        /// ChangeCommentPanel sets it.
        /// </summary>
        private bool _isInterlocution;

        /// <summary>
        /// Id taken from DongtaiManager when its article view shows a comment, otherwise 0; it is
        /// forwarded with every SendComment.
        /// </summary>
        private int _commentId;

        public EContentType CurCommentType { get { return _curCommentType; } }

        public int CurCommentPara { get { return _curCommentPara; } }

        public int CommentId { get { return _commentId; } }

        private ECommentPanel _curPanel;
        public ECommentPanel CurPanel { get { return _curPanel;} }

        /// <summary>
        /// Read from CommentData on every access rather than cached, so it always reflects the
        /// stored list for the current type and parameter.
        /// </summary>
        public List<EComment> CurCommentsList 
        {
            get
            {
                return AppManager.Instance.CommentData.GetCommentList(_curCommentType, _curCommentPara);
            }
        }

        public override void Awake()
        {
            base.Awake();
            // Registered once in Awake and not removed in Close, unlike the swipe and return
            // listeners added in Open.
            AddListener("OnCommentSuccess", OnCommentSuccess);
        }

        public override bool Init()
        {
            if (!base.Init()) return false;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;
            // A sub-panel is chosen here only while none is recorded; otherwise reopening keeps
            // the last chosen sub-panel.
            if (_curPanel == ECommentPanel.None)
            {
                ChangePanel(ECommentPanel.List);
            }

            // Removed again in Close, so events are forwarded only while the manager is open.
            AddListener("SwipeRightEvent", SwipeLeftEvent);
            AddListener("AndroidReturnEvent", AndroidReturnEvent);

            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;

            RemoveListener("SwipeRightEvent", SwipeLeftEvent);
            RemoveListener("AndroidReturnEvent", AndroidReturnEvent);

            return true;
        }

        /// <summary>
        /// Switches to the in-app input sub-panel and keeps whatever target, reply id and flag were
        /// stored by earlier calls.
        /// </summary>
        public void ChangeCommentPanel()
        {
            ChangePanel(ECommentPanel.Comment);
        }

        public void ChangeCommentPanel(EContentType type, int para, bool isInterlocution = false)
        {
            // The reply id is taken only when the Dongtai article view is open on a comment; every
            // other context resets it to 0, so an earlier id is not carried over.
            if (GUIManager.Instance.GetUI<UICtrlDongtaiArticle>().IsOpen && DongtaiManager.Instance.Type == EContentType.Comment)
            {
                _commentId = DongtaiManager.Instance.Id;
            }
            else
            {
                _commentId = 0;
            }
            _curCommentType = type;
            _curCommentPara = para;
            _isInterlocution = isInterlocution;

            // The page receives the parameter as orderid and the enum's integer value as type; for
            // para 42 the query begins with orderid=42.
            UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/comm_a.html?orderid=" + para + "&type=" + (int)type);
        }

        public void OpenDashangPanel(EContentType type, int para)
        {
            _curCommentType = type;
            _curCommentPara = para;
            UICtrlDaShangPanel panel = GUIManager.Instance.GetUI<UICtrlDaShangPanel>();
            // An already open Dashang panel is closed first, so it opens afresh for the new type
            // and parameter.
            if(null !=panel && panel.IsOpen)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlDaShangPanel>();
            }
            GUIFrontUIManager.Instance.OpenUI<UICtrlDaShangPanel>();
        }

        public void ClearDashangPanel()
        {
            // After this reset, UpdateDashangInfo ignores messages unless they carry type None and
            // id 0.
            _curCommentType = EContentType.None;
            _curCommentPara = 0;
            GUIFrontUIManager.Instance.CloseUI<UICtrlDaShangPanel>();
        }

        public void OnReturnToCommentListPanel()
        {
            ChangePanel(ECommentPanel.List);
        }

        public void OnCloseCommentPanel()
        {
            // Only Artical has a close action, which calls the Zixun handler on the main tag UI;
            // the other listed types do nothing, and so do unlisted ones.
            switch (_curCommentType)
            {
                case EContentType.Artical:
                    GUIManager.Instance.GetUI<UICtrlMainTag>().OnZixunClickHandler();
                    break;

                case EContentType.DavArtical:
                    break;

                case EContentType.Comment:
                    break;

                case EContentType.Goods:
                    break;
            }
        }

        private void ChangePanel(ECommentPanel panel)
        {
            // Same-panel requests are ignored. _curPanel is updated last so that CloseSubPanel
            // still receives the previous value.
            if (panel == _curPanel) return;
            CloseSubPanel(_curPanel);
            OpenSubPanel(panel);
            _curPanel = panel;
        }

        private void OpenSubPanel(ECommentPanel panel)
        {
            // Sub-panels animate only while this manager is in the Normal UI state; otherwise they
            // open without animation.
            var needAni = _currentUIState == EUIState.Normal;
            switch (panel)
            {
                case ECommentPanel.List:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlCommentIndexPanel>(ignoreAnim: !needAni);
                    break;

                case ECommentPanel.Comment:
                    // Cleared so that forwarded swipe and return events stop reaching the list
                    // panel while the input panel is shown.
                    _curOpenPanel = null;
					GUIFrontUIManager.Instance.OpenUI<UICtrlInformationCommentPanel>(ignoreAnim: !needAni); 
                    break;
            }
        }

        private void CloseSubPanel(ECommentPanel panel)
        {
            switch (panel)
            {
                case ECommentPanel.List:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlCommentIndexPanel>();
                    break;

                case ECommentPanel.Comment:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlInformationCommentPanel>();
                    break;
            }
        }

        public void SendComment(string comment, Action action = null)
        {
            // Uses the target, reply id and reply flag stored by earlier calls. The optional
            // action is handed on to CommentData unchanged.
            AppManager.Instance.CommentData.SendComment(_curCommentType, _curCommentPara, comment, _commentId, _isInterlocution, action);
        }

        private void OnCommentSuccess()
        {
            // Closes the input panel after a successful send; that panel's Close also closes the
            // loading tip it opened on send.
            UICtrlInformationCommentPanel commentPanel = GUIManager.Instance.GetUI<UICtrlInformationCommentPanel>();
            if (commentPanel.IsOpen)
            {
                GUIFrontUIManager.Instance.CloseUI(commentPanel);
            }
        }

        // 打赏功能
        public void UpdateDashangInfo(PK_SC_GetDashangInfo msg)
        {
            // Messages for any other type or id are dropped, so only the current target's
            // listeners receive the broadcast.
            if (_curCommentType != msg.info.type || _curCommentPara != msg.info.id) return;
            Messenger<EorderDaShangInfo>.Broadcast("UpdateDashangInfo", msg.info);
        }

        public override void SwipeLeftEvent()
        {
            // Forwarded only while the list panel is the open sub-panel; otherwise the event is
            // dropped.
            if(null != _curOpenPanel)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }

        public override void AndroidReturnEvent()
        {
            // Same forwarding rule as SwipeLeftEvent.
            if(null != _curOpenPanel)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }
    }
}
