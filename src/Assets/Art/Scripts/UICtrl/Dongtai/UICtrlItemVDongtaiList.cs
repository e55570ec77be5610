/*
 * Drives one row of a vertical feed list. Setting Data stores the item and at once refreshes the
 * row's text, badges, counts and image, and a null item hides the row. Init points the view's
 * uictrl back at this controller so the view's click events reach these handlers. Each handler
 * forwards the stored item's type, ids or user id to managers for detail pages, links, comments,
 * sharing, praise and user info. The two link handlers also send a statistics event. Height is a
 * constant, so row spacing does not depend on content.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemVDongtaiList:UICtrlViewItemBase<UIViewItemVDongtaiList>
    {
        /// <summary>
        /// When this is true, the separator line is hidden. UpdateItem reads it, so set it before
        /// assigning Data.
        /// </summary>
        public bool IsUnLine = false;
        private int _index;
        /// <summary>
        /// UpdateItem reads this row position when it starts a remote image load.
        /// </summary>
        public int Index
        {
            set 
            {
                _index = value;
            }
            get { return _index; }
        }

       
        private bool _changeTextColor = false;
        /// <summary>
        /// Write-only. It must be set before Data, since only UpdateItem reads it.
        /// </summary>
        public bool ChangeTextColor
        {
            set { _changeTextColor = value; }
        }

        private EDongtaiItem _data;
        /// <summary>
        /// Every assignment re-renders the row, even when the same item is assigned again.
        /// </summary>
        public EDongtaiItem Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
            get { return _data; }
        }
        /// <summary>
        /// UpdateTrans adds 2 to this for the background, so the separator ends up at y -242.
        /// </summary>
        public int Height
        {
            get
            {
                return 240;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                // The row is switched back on because an earlier null Data hides it.
                _uiTrans.gameObject.SetActive(true);
                _cachedView.line.gameObject.SetActive(!IsUnLine);

                _cachedView.title.text = _data.content;
                LimitHeight(_cachedView.title,100);

                _cachedView.NameLabel.text = _data.username;
                _cachedView.VSprite.gameObject.SetActive(_data.v);
                // The sprite name comes from dl even when the V badge is hidden.
                _cachedView.VSprite.spriteName = CommonTools.GetVIcon(_data.dl);

                _cachedView.arSign.gameObject.SetActive(_data.ar);
                //实名认证
                _cachedView.realName.gameObject.SetActive(_data.realname == 2);
                // Only realname 2 selects the "realname2" sprite. Any other value gives
                // "realname", but the sprite is hidden in that case.
                string realNameStr = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realName.spriteName = "realname" + realNameStr;

                // Badges are placed from the name label's right edge, 11 units below it. With the
                // V badge, arSign sits at +60 and realName at +102 if arSign shows, or at +60 if
                // not. Without V, arSign sits at +20 and realName at +60 or +20. For example, a
                // name 100 wide with V and ar puts arSign at x+160 and realName at x+202.
                if (_data.v)
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 60) - Vector3.up*11;
                    if (_data.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 102) - Vector3.up * 11;
                    }
                    else
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 60) - Vector3.up * 11;
                    }
                }
                else
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 20) - Vector3.up * 11;
                    if (_data.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 60) - Vector3.up * 11;
                    }
                    else
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 20) - Vector3.up * 11;
                    }
                }
                
                _cachedView.Commentlabel.text = _data.commentNum.ToString();
                _cachedView.ReadNum.text = _data.readNum.ToString();

                // Only the true case sets a color, so otherwise the label keeps the color it
                // already had.
                if (_changeTextColor)
                {
                    _cachedView.ContentLabel.color = Color.white;
                    _cachedView.ContentLabel.text = _data.newContent;
                }
                else
                {
                    _cachedView.ContentLabel.text = _data.newContent;
                }

                // Comment and Dongtai rows add the address after the time. Other types show the
                // time only.
                if (_data.type == EContentType.Comment || _data.type == EContentType.Dongtai)
                {
                    _cachedView.InfoLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime)) + " " + _data.adr;
                }
                else
                {
                    _cachedView.InfoLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime));
                }

                // A missing image falls back to built-in user icon 7 on the sprite.
                if (_data.newImage == null || _data.newImage == string.Empty)
                {
                    _cachedView.ImageTexture.gameObject.SetActive(false);
                    _cachedView.ImageSprite.gameObject.SetActive(true);
                    _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(7);
                }
                else
                {
                    int userIconNum;
                    // A numeric newImage is a built-in icon index, so "3" gives GetUserIcon(3).
                    // Any other string is treated as a resource key and loaded into the texture.
                    bool isOpenTexture = !int.TryParse(_data.newImage, out userIconNum);
                    _cachedView.ImageSprite.gameObject.SetActive(!isOpenTexture);
                    _cachedView.ImageTexture.gameObject.SetActive(isOpenTexture);
                    if (isOpenTexture)
                    {
                        // Child 0 of the texture shows while the image loads. The load callback
                        // hides it.
                        _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(true);
                        if (_index > 10)
                        {
                            ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture, () =>
                                {
                                    _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(false);

                                });
                        }
                        else
                        {
                            ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture, () =>
                            {
                                _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(false);

                            });
                        }
                    }
                    else
                    {
                        _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(userIconNum);
                    }
                }
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Lays out the row from the top, starting at (-340,-49): title, a gap of 5, the content if
        /// any with another gap of 5, then 23 more, then the image. VSprite goes 80 right of the
        /// image and below it by the image height. With a title 30 high and content 40 high,
        /// content lands at y -84, the image at -152, and VSprite at (-260, -152 minus the image
        /// height).
        /// </summary>
        private void UpdateTrans()
        {
            Vector3 pos = new Vector3(-340, -49, 0);

            _cachedView.title.transform.localPosition = pos;
            pos += Vector3.down * (_cachedView.title.height + 5);

            if (_data.newContent == null || _data.newContent == string.Empty)
            {
                // Empty content is hidden and takes no vertical space.
                _cachedView.ContentLabel.gameObject.SetActive(false);
            }
            else
            {
                LimitHeight(_cachedView.ContentLabel, 130);
                _cachedView.ContentLabel.transform.localPosition = pos;
                pos += Vector3.down * (_cachedView.ContentLabel.height + 5);
            }
            

            pos += Vector3.down * 23;

            _cachedView.ImageSprite.transform.localPosition = pos;
            _cachedView.ImageTexture.transform.localPosition = pos;
            pos += Vector3.right * 80;

            pos += Vector3.down * (_cachedView.ImageSprite.height);

            _cachedView.VSprite.transform.localPosition = pos;

            _cachedView.Bg.height = Height + 2;

            _cachedView.line.gameObject.SetActive(!IsUnLine);
            // The line sits at the bottom of the background, at y -(Height+2).
            _cachedView.line.transform.localPosition = new Vector3(-360, -_cachedView.Bg.height);
        }

        /// <summary>
        /// Clamps the name label to 234x26 when it is larger. A name of 11 or more characters is
        /// also cut to its first 10 plus "...", so a 12-character name shows 10 characters and the
        /// dots. Shorter names keep their full text.
        /// </summary>
        public void LimitName()
        {
            if (_cachedView.NameLabel.width > 234 || _cachedView.NameLabel.height > 26)
            {
                _cachedView.NameLabel.width = 234;
                _cachedView.NameLabel.height = 26;

                if (_data.username.Length >= 11)
                {
                    _cachedView.NameLabel.text = _data.username.Substring(0, 10) + "...";
                }
            }
        }

        public void OnClickDongtai()
        {
            DongtaiManager.Instance.ChangeDongtaiPanel(_data);
        }

        public void OnLinkClickHandler()
        {
            if (_data != null)
            {
                DongtaiManager.Instance.OnLinkClick(_data.linkType, _data.linkId);
            }
            // Statistics event 34 is sent with the item id after the link navigation.
            StatisticsManager.Instance.SendStatiticsData(34, _data.id);
        }
        public void OnMainLinkClickHandler()
        {
            if (_data != null)
            {
                // The main link is used only when its type is not Empty and it has a name.
                // Otherwise this falls back to the plain link's type and id.
                if (_data.mainLinkType == EContentType.Empty
                    || _data.mainLinkName == null || _data.mainLinkName == string.Empty)
                {
                    DongtaiManager.Instance.OnLinkClick(_data.linkType, _data.linkId);
                }
                else
                {
                    DongtaiManager.Instance.OnLinkClick(_data.mainLinkType, _data.mainLinkId);
                }
            }
            StatisticsManager.Instance.SendStatiticsData(34, _data.id);
        }

        public void OnShareClickHandler()
        {
            // Sharing first requests the article content. The share panel opens only when
            // ShareCallBack runs.
            HttpNetworkManager.Instance.SendGetArticleContent((int)_data.type, _data.id, ShareCallBack);
        }

        private void ShareCallBack()
        {
            DongtaiManager.Instance.OnShareClickClick(_data);
        }

        public void OnPinglunClickHandler()
        {
            // Interlocution and Answer items open the Q&A comment view. Every other type opens the
            // ordinary comment list.
            if (_data.type == EContentType.Interlocution || _data.type == EContentType.Answer)
            {
                DongtaiManager.Instance.OpenInterlocutionPinglun(_data);
            }
            else
            {
                DongtaiManager.Instance.OnCommentListClick(_data);
            }
        }

        public void OnCommentClickHandler()
        {
            if (_data!=null)
            {
                CommentManager.Instance.ChangeCommentPanel(_data.type, _data.id, false);
            }
        }

        public void OnLikeClickHandler()
        {
            if (_data!=null)
            {
                // Like and unlike make the same call, with the last argument true here and false
                // in OnUnLikeClickHandler.
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.id, true);
            }
        }

        public void OnUnLikeClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.id, false);
            }
        }

        public void OnClickUserHandler()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.user_id);
            }
        }
    }
}
