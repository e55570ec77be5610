/*
 * Renders one entry in the comment list under an answer: author details, badges, avatar, content,
 * like state and, on the last entry, a footer for loading more. Assigning Data redraws the item at
 * once, so the owner must set IsEnd, UpAnswerId and IsAnswerComment beforehand, because UpdateItem
 * reads them. UpdateItem lays out the content first and then derives the background height from
 * the laid-out label; that height places the bottom line and the footer. The item's buttons send
 * like, reply, more-comments and navigation requests through CommentData, CommentManager,
 * UserManager and DongtaiManager.
 */
using E;
using UnityEngine;

namespace E
{
    public class UICtrlItemAskCommentList : UICtrlViewItemBase<UIViewItemAskCommentList>
    {
        private EComment _data;

        /// <summary>
        /// Every assignment redraws; assigning null hides the item.
        /// </summary>
        public EComment Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        /// <summary>
        /// Base 159, plus 30 for an answer comment, plus 70 when the footer shows, plus the content
        /// label's height. For an answer comment on the last item with a 60-high label:
        /// 159+30+70+60 = 319. The value is correct only after the label's width and text have been
        /// set.
        /// </summary>
        public int Height
        {
            get
            {
                int height = 159;
                if (IsAnswerComment) height += 30;
                if (IsEnd) height += 70;
                return height + _cachedView.ContentLabel.height;
            }
        }

        /// <summary>
        /// Layout flags read by UpdateItem and IsShowMore; set them before assigning Data, because
        /// the setter redraws immediately.
        /// </summary>
        public bool IsEnd = false;
        public int UpAnswerId = 0;
        public bool IsAnswerComment = false;
        public bool IsUnShow = false;

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            // Every item hears every like update and keeps only those for its own comment id.
            Messenger<int>.AddListener("OnCommentLikeUpdate", OnCommentLikeUpdate);
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _uiTrans.gameObject.SetActive(true);
                _cachedView.UsernameLabel.text = _data.username;

                // The bracketed hex codes colour the day count and the unit text differently.
                _cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";
                // Every star widget receives the same power value.
                for (int i = 0; i < _cachedView.starState.Length; i++)
                {
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }

                _cachedView.vSprite.gameObject.SetActive(_data.v);
                _cachedView.vSprite.spriteName = CommonTools.GetVIcon(_data.dl);

                _cachedView.arSign.gameObject.SetActive(_data.ar);

                // The real-name badge shows only when realname is 2, using the sprite with suffix
                // 2; for any other value it is hidden.
                _cachedView.realName.gameObject.SetActive(_data.realname == 2);
                var suffix = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realName.spriteName = "realname" + suffix;

                _cachedView.DateLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime)) + " " + _data.adr;

                // Layout must come before Height. OnRefreshHandler sets the content label's width
                // and text, which determine its height, and the resulting background height then
                // places the bottom line and the footer.
                OnRefreshHandler();
                _cachedView.bg.height = Height;
                _cachedView.BottomLine.transform.localPosition = new Vector3(0, -_cachedView.bg.height);
                IsShowMore();
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        private void OnRefreshHandler()
        {
            if (_data == null) return;

            IsImageTexture();
            UpdatePosition();
            UpdateCommentLikeState();
        }

        private void IsImageTexture()
        {
            if (_data == null) return;
            // With no image, the item shows built-in user icon 7 as a sprite.
            if (_data.newImage == null || _data.newImage == string.Empty)
            {
                _cachedView.ImageTexture.gameObject.SetActive(false);
                _cachedView.ImageSprite.gameObject.SetActive(true);
                _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(7);
            }
            else
            {
                int imageIndex;
                // result is true when newImage is not an integer. A value such as "3" selects
                // built-in icon 3 as a sprite, while any non-numeric string is loaded as a texture
                // by name.
                var result = !int.TryParse(_data.newImage, out imageIndex);
                if (result)
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture);
                }
                else
                {
                    _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(imageIndex);
                }

                // Exactly one of texture and sprite is shown, matching the branch taken above.
                _cachedView.ImageTexture.gameObject.SetActive(result);
                _cachedView.ImageSprite.gameObject.SetActive(!result);
            }
        }

        private void UpdatePosition()
        {
            if (_data == null) return;
            // Answer comments are drawn narrower (660 against 720), on a grey background, with the
            // avatar and labels shifted right.
            if (IsAnswerComment)
            {
                _cachedView.bg.color = new Color(246.0f / 255.0f, 246.0f / 255.0f, 246.0f / 255.0f);
                _cachedView.bg.width = 660;
                _cachedView.ImageSprite.transform.localPosition = new Vector3(-321f, -25f, 0f);
                _cachedView.ImageTexture.transform.localPosition = new Vector3(-321f, -25f, 0f);
                _cachedView.UsernameLabel.transform.localPosition = new Vector3(-212f, -42f, 0f);
                _cachedView.DateLabel.transform.localPosition = new Vector3(-212f, -110f, 0f);
                _cachedView.likeTrans.localPosition = new Vector3(-20f, 0, 0);
                _cachedView.CommentTrans.localPosition = new Vector3(280f, -48f, 0);
                _cachedView.BottomLine.width = 660;
                _cachedView.ContentLabel.width = 620;
            }
            else
            {
                _cachedView.bg.color = new Color(1.0f, 1.0f, 1.0f);
                _cachedView.bg.width = 720;
                _cachedView.ImageSprite.transform.localPosition = new Vector3(-341f, -25f, 0f);
                _cachedView.ImageTexture.transform.localPosition = new Vector3(-341f, -25f, 0f);
                _cachedView.UsernameLabel.transform.localPosition = new Vector3(-248.1f, -42f, 0f);
                _cachedView.DateLabel.transform.localPosition = new Vector3(-248.1f, -110f, 0f);
                _cachedView.likeTrans.localPosition = new Vector3(0f, 0, 0);
                _cachedView.CommentTrans.localPosition = new Vector3(300f, -48f, 0);
                _cachedView.BottomLine.width = 720;
                _cachedView.ContentLabel.width = 660;
            }
            // Badges follow the username from its right edge. V sits at width+19. The ar sign sits
            // at +91 after V, otherwise +19. The real-name badge sits at +171 after V and ar, +91
            // after V only, +99 after ar only, otherwise +19. With the username at x -248.1, width
            // 100 and both flags set, the three badges land at -129.1, -57.1 and 22.9.
            _cachedView.vSprite.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 19);

            if (_data.v)
            {
                _cachedView.arSign.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 91);
                if (_data.ar)
                {
                    _cachedView.realName.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 171);
                }
                else
                {
                    _cachedView.realName.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 91);
                }
            }
            else
            {
                _cachedView.arSign.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 19);
                if (_data.ar)
                {
                    _cachedView.realName.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 99);
                }
                else
                {
                    _cachedView.realName.transform.localPosition = _cachedView.UsernameLabel.transform.localPosition + Vector3.right * (_cachedView.UsernameLabel.width + 19); ;
                }
            }

            // The content is prefixed with the replied-to user's name, and bracketed hex tags
            // colour the prefix and the body differently.
            _cachedView.ContentLabel.text = "[aeaeaeff]评论" + _data.upUserName + ":[4f4f4fff]" + _data.content;
        }

        public void IsShowMore()
        {
            // On the last item the footer replaces the bottom line and sits at the background's
            // bottom edge, so bg.height must already be set.
            if(IsEnd)
            {
                _cachedView.BottomMoreTrans.gameObject.SetActive(true);
                _cachedView.BottomMoreTrans.localPosition = new Vector3(0, -_cachedView.bg.height);
                _cachedView.BottomLine.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.BottomMoreTrans.gameObject.SetActive(false);
                _cachedView.BottomLine.gameObject.SetActive(true);
            }

            // The footer text and colour depend on whether CommentData reports more comments for
            // the parent answer: grey when there are none, blue when more exist.
            if (!AppManager.Instance.CommentData.GetMoreComment(EContentType.Answer, UpAnswerId))
            {
                _cachedView.bottomMoreLabel.text = "没有更多";
                _cachedView.bottomMoreLabel.color = new Color(174.0f/255.0f,174.0f/255.0f, 174.0f/255.0f);
            }
            else
            {
                _cachedView.bottomMoreLabel.text = "查看更多";
                _cachedView.bottomMoreLabel.color = new Color(57.0f / 255.0f, 141.0f / 255.0f, 238.0f / 255.0f);
            }
        }

        /// <summary>
        /// Reads _data without a null check, which is fine through OnRefreshHandler because that
        /// caller has already checked it.
        /// </summary>
        public void UpdateCommentLikeState()
        {
            if (_data.ispoint)
            {
                _cachedView.LikeButton.gameObject.SetActive(true);
                _cachedView.UnLikeButton.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.LikeButton.gameObject.SetActive(false);
                _cachedView.UnLikeButton.gameObject.SetActive(true);
            }
            _cachedView.LikeNumLabel.text = _data.pointNum.ToString();
        }

        private void OnCommentLikeUpdate(int id)
        {
            if(null != _data)
            {
                if (_data.id == id)
                {
                    // Replaces _data with the stored comment for that id and redraws; if
                    // CommentData returns null, the item keeps its current data.
                    EComment comment = AppManager.Instance.CommentData.GetCommentByID(id);
                    if (comment != null)
                    {
                        _data = comment;
                        UpdateItem();
                    }
                }
            }
        }

        public void OnLikeClickHandler()
        {
            // The like button sends true and the unlike button sends false, each for this
            // comment's id.
            AppManager.Instance.CommentData.SendCancelOrPointPraise(EContentType.Comment, _data.id, true);
        }

        public void OnUnLikeClickHandler()
        {
            AppManager.Instance.CommentData.SendCancelOrPointPraise(EContentType.Comment, _data.id, false);
        }

        public void OnReplyClickHandler()
        {
            if(AppManager.Instance.UserData.IsLogin)
            {
                // A reply targets this comment with the reply flag set, so the later SendComment
                // passes it as a reply; logged-out users get the unlogin tip instead.
                CommentManager.Instance.ChangeCommentPanel(EContentType.Comment, _data.id, true);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnClickUserHandler()
        {
            if (null != _data)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
            }
        }

        public void OnMoreClickHandler()
        {
            // Requests more comments for the parent answer through CommentData.
            AppManager.Instance.CommentData.SendGetCommentList(EContentType.Answer, UpAnswerId, 2);
        }

        public void OnUpCommentClickHandler()
        {
            // Broadcasts the parent answer id to listeners of UpAnswerComment.
            Messenger<int>.Broadcast("UpAnswerComment", UpAnswerId);
        }

        public void OnCommentClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                // Comments on the parent answer itself, without the reply flag.
                CommentManager.Instance.ChangeCommentPanel(EContentType.Answer, UpAnswerId, false);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnClickHandler()
        {
            if(null == _data)
            {
                return;
            }
            // Opens this comment's link through DongtaiManager; does nothing until data is set.
            DongtaiManager.Instance.OnLinkClick(EContentType.Comment, _data.id);
        }
    }
}
