/*
 * Drives one row of an answer list, either an answer or a reply to one. Setting Data fills the row
 * in UpdateItem (text, avatar, badges, layout) and then sets the like state in IsPoint.
 * IsMyQuestion and QIsFinish are read during that fill, so they need to be set before Data. The
 * click handlers pass the row's answer to shared managers (MarketManager, CommentData,
 * CommentManager) and do not redraw the row themselves.
 */
using UnityEngine;

namespace E
{
    public class UICtrlOtherUserAnswerList : UICtrlViewItemBase<UIViewOtherUserAnswerList>
    {
        public bool IsMyQuestion;
        public bool QIsFinish;
        public bool IsUpAnswerComment;

        private EAnswerInfo _data;

        public EAnswerInfo Data
        {
            get { return _data; }
            // The order matters: UpdateItem lays out the row, and IsPoint then sets only the like
            // icons and count from the same _data.
            set
            {
                _data = value;
                UpdateItem();
                IsPoint();
            }
        }

        public int Height
        {
            // The row height is a fixed base of 220 plus the content label's height. For example,
            // content 60 high gives 280; UpdateItem then uses this for the background height and
            // for the positions of the bottom and the line.
            get
            {
                int height = 220;
                height = height + _cachedView.content.height;
                return height;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            // If the base setup fails, the back-reference to this controller is never set on the
            // view.
            if(!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        /// <summary>
        /// A null _data hides the whole row and returns early. This guards the realName and badge
        /// code below, which reads _data outside the null block.
        /// </summary>
        public void UpdateItem()
        {
            if(_data != null)
            {
                // IsDaV has no null check of its own, so it is called only inside this branch.
                IsDaV();
                _cachedView.TaolunNum.text = "讨论" + _data.CommentNum;
                // The reply and accept buttons appear only for the asker while the question is
                // still open. Reply rows (isanswer false) hide them again below, whatever these
                // flags say.
                _cachedView.huifu.gameObject.SetActive(IsMyQuestion);
                _cachedView.accept.gameObject.SetActive(IsMyQuestion);
                if(IsMyQuestion)
                {
                    _cachedView.huifu.gameObject.SetActive(!QIsFinish);
                    _cachedView.accept.gameObject.SetActive(!QIsFinish);
                }
                // Answer rows show the accepted mark. Reply rows build the name and content from
                // who is replying to whom, with bracketed colour prefixes on the text.
                if(_data.isanswer)
                {
                    _cachedView.acceptSprite.gameObject.SetActive(_data.isAccept);
                    _cachedView.userName.text = _data.username;
                    _cachedView.content.text = "[4f4f4fff]" + _data.content;
                }
                else
                {
                    _cachedView.huifu.gameObject.SetActive(false);
                    _cachedView.accept.gameObject.SetActive(false);
                    _cachedView.acceptSprite.gameObject.SetActive(false);

                    // When the question is the viewer's own, every reply row shows the fixed self
                    // name. Only the content changes, adding the target name unless huifumyself is
                    // set.
                    if(IsMyQuestion)
                    {
                        if(_data.huifumyself)
                        {
                            _cachedView.userName.text = "我";
                            _cachedView.content.text = "[4f4f4fff]" + _data.content;
                        }
                        else
                        {
                            _cachedView.userName.text = "我";
                            _cachedView.content.text = "[aeaeaeff]回复" + _data.toname + ":[4f4f4fff]" + _data.content;
                        }
                    }
                    else
                    {
                        if(_data.huifumyself)
                        {
                            _cachedView.userName.text = "[aeaeaeff]" + _data.username;
                            _cachedView.content.text = "[aeaeaeff]回复我:[4f4f4fff]" + _data.content;
                        }
                        else
                        {
                            _cachedView.userName.text = _data.username;
                            _cachedView.content.text = "[aeaeaeff]回复" + _data.toname + ":[4f4f4fff]" + _data.content;
                        }
                    }
                }


                // The duration text is also wrapped in colour prefixes, with a fixed suffix after
                // the number.
                _cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";

                // Every star widget gets the same power value.
                for(int i = 0; i < _cachedView.starState.Length; i++)
                {
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }

                Vector3 v = new Vector3(-339, -145, 0);


                // The V badge sits 19 units to the right of the user name's right edge. Later
                // badges are placed in slots further along: +19, +91, +163.
                _cachedView.V.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 19);


                // The content is pinned to a fixed local position, so its height alone controls
                // how far the row grows downward.
                _cachedView.content.transform.localPosition = v;
                // The raw timeInfo goes through two CommonTools conversions before it is shown.
                _cachedView.timeInfo.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.timeInfo));
                // With Height 280, the background is 280 high, the bottom is at y = 10 - 280 =
                // -270 and the line at y = -280.
                _cachedView.ground.height = Height;
                _cachedView.bottom.localPosition = new Vector3(0, 10 - _cachedView.ground.height, 0);
                _cachedView.line.transform.localPosition = new Vector3(0, 0 - _cachedView.ground.height, 0);
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
                return;
            }

            // The real-name icon shows only when realname == 2. That case also picks the sprite
            // with the "2" suffix.
            _cachedView.realName.gameObject.SetActive(_data.realname == 2);
            string ss = _data.realname == 2 ? "2" : string.Empty;
            _cachedView.realName.spriteName = "realname" + ss;

            _cachedView.arSign.gameObject.SetActive(_data.ar);
            // The badges take the next free slot after the name. With V and ar both set, V is at
            // +19, arSign at +91 and realName at +163. With neither, realName falls back to +19.
            if(_data.v)
            {
                _cachedView.arSign.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 91);
                if(_data.ar)
                {
                    _cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 163);
                }
                else
                {
                    _cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 91);
                }
            }
            else
            {
                _cachedView.arSign.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 19);
                if(_data.ar)
                {
                    _cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 91);
                }
                else
                {
                    _cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 19);
                }
            }
        }

        public void IsPoint()
        {
            if(_data == null)
            {
                return;
            }
            // Both branches show pointnum; only which of the like or unlike sprites is visible
            // changes.
            if(_data.ispoint)
            {
                _cachedView.likeSprite.gameObject.SetActive(true);
                _cachedView.unlikeSprite.gameObject.SetActive(false);
                _cachedView.likeNum.text = _data.pointnum.ToString();
            }
            else
            {
                _cachedView.likeSprite.gameObject.SetActive(false);
                _cachedView.unlikeSprite.gameObject.SetActive(true);
                _cachedView.likeNum.text = _data.pointnum.ToString();
            }
        }

        /// <summary>
        /// This is meant to be called on every row. Only the answer row whose aid matches gets the
        /// accepted mark, but every row loses its reply and accept buttons.
        /// </summary>
        public void AcceptAnswer(int aid)
        {
            if(_data != null)
            {
                if(_data.isanswer)
                    if(_data.aid == aid)
                        _cachedView.acceptSprite.gameObject.SetActive(true);

                _cachedView.huifu.gameObject.SetActive(false);
                _cachedView.accept.gameObject.SetActive(false);
            }
        }

        public void IsDaV()
        {
            if(!_data.v)
            {
                _cachedView.V.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.V.gameObject.SetActive(true);
                _cachedView.V.spriteName = CommonTools.GetVIcon(_data.dl);
            }

            // A null or empty image shows the default user icon number 7. A numeric string is used
            // as a built-in icon index. Any other string is passed to RetrieveUIMaterial to load
            // into the texture.
            if(_data.newImage == null || _data.newImage == string.Empty)
            {
                _cachedView.imageTexture.gameObject.SetActive(false);
                _cachedView.imageSprite.gameObject.SetActive(true);
                _cachedView.imageSprite.spriteName = CommonTools.GetUserIcon(7);
            }
            else
            {
                int result;
                bool isUrl = !int.TryParse(_data.newImage, out result);
                if(isUrl)
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.imageTexture);
                }
                else
                {
                    _cachedView.imageSprite.spriteName = CommonTools.GetUserIcon(result);
                }
                // Exactly one of the sprite or the texture ends up visible, chosen by whether the
                // string parsed as an int.
                _cachedView.imageSprite.gameObject.SetActive(!isUrl);
                _cachedView.imageTexture.gameObject.SetActive(isUrl);
            }
        }

        #region Click Event Handle
        public void OnClickAcceptHandler()
        {
            if(_data == null)
            {
                return;
            }
            // The answer is stored in MarketManager.AnswerInfo before the confirmation prompt is
            // shown. The handler itself does not accept anything.
            MarketManager.Instance.AnswerInfo = _data;

            UITipsManager.Instance.ShowInterlocutionMsg("是否采纳为最佳答案？");


        }

        public void OnClickHuiFuHandler()
        {
            // The write type and the answer are both set on the shared MarketManager before the
            // answer panel opens.
            MarketManager.Instance.WriteType = WriteQuestionOrAnswer.HuiFu;
            MarketManager.Instance.AnswerInfo = _data;
            GUIFrontUIManager.Instance.OpenUI<UICtrlAddAnswerPanel>();
        }

        public void OnClickLikeHandler()
        {
            if(_data != null)
            {
                // This sends a like (true) for this answer's type and aid. The row is not redrawn
                // here.
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.aid, true);
            }
        }

        public void OnUnLikeClickHandler()
        {
            if(_data != null)
            {
                // Same call as the like handler, with false.
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.aid, false);
            }
        }

        public void OnClickUserHandler()
        {
            if(_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
            }
        }

        public void OnTaoLunClickHandler()
        {
            // With no comments, the comment panel opens, but only for a logged-in user. Otherwise
            // the broadcast opens the comment view for this aid, and the latest comment list is
            // requested.
            if(_data.CommentNum < 1)
            {
                if(AppManager.Instance.UserData.IsLogin)
                {
                    CommentManager.Instance.ChangeCommentPanel(_data.type, _data.aid, false);
                }
                else
                {
                    UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
                }
            }
            else
            {
                Messenger<int>.Broadcast("OpenAnswerComment", _data.aid);
                AppManager.Instance.CommentData.SendGetAnswerCommentList(_data.type, _data.aid, GetCommentListType.Latest);
            }
        }

        #endregion
    }
}
