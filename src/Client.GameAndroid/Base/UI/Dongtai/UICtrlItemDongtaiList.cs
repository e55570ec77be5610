/*
 * Fills and lays out one feed row from an EDongtaiItem, and sends taps on that row to the managers
 * that open content, users, comments and enlarged images. Assigning Data runs UpdateItem, which
 * fills every label, icon and image slot and then calls UpdateRank and UpdateTrans; UpdateTrans
 * stacks the optional sections downward using the measured label heights. Height adds up the same
 * sections so a list can space rows, and UpdateTrans reuses it to size the background. UpdateItem
 * reads IsGetComment, ChangeTextColor and rank, so set them before Data. Call IsCreateGG after
 * Data, because UpdateItem resets that extra height to zero.
 */
namespace E
{
    using System;
    using UnityEngine;

    public class UICtrlItemDongtaiList : UICtrlViewItemBase<UIViewItemDongtaiList>
    {
        public UICtrlDongtaiIndexPanel uictrl;

        public int Index { get; set; }

        /// <summary>
        /// Read only by UpdateRank: 1, 2 and 3 show a matching badge, and any other value,
        /// including 0, hides it.
        /// </summary>
        public int rank;
        /// <summary>
        /// When true, OnClickUserHandler ignores taps on the author.
        /// </summary>
        public bool canNotClick;
        /// <summary>
        /// When set, UpdateItem paints the content label white and does not call LimitHeight on it.
        /// </summary>
        private bool _changeTextColor;
        private EDongtaiItem _data;
        /// <summary>
        /// Extra pixels added to Height. UpdateItem sets it to 0 on every refresh, so a value from
        /// IsCreateGG only holds until Data is assigned again.
        /// </summary>
        private int GGheight;
        /// <summary>
        /// Scratch field that Height rebuilds from 130 on each read, so it keeps no running total.
        /// </summary>
        private int height;
        private bool _isShowTexture;

        /// <summary>
        /// UpdateItem uses this to pick the normal bottom bar or the my-comment bar. Height adds 60
        /// for the normal bar when it is false.
        /// </summary>
        public bool IsGetComment = false;

        public UICtrlItemDongtaiList()
        {
        }

        public bool ChangeTextColor
        {
            set
            {
                _changeTextColor = value;
            }
        }

        public EDongtaiItem Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Every assignment refreshes the whole row, and assigning null hides it.
                _data = value;
                UpdateItem();
            }
        }

        /// <summary>
        /// True when the item carries a linked entry. This adds the link block to the layout and 80
        /// to Height.
        /// </summary>
        public bool IsUpContent
        {
            get
            {
                if (_data == null)
                {
                    return false;
                }
                return !string.IsNullOrEmpty(_data.linkName);
            }
        }

        /// <summary>
        /// True when a main link name is present. Together with IsUpContent it shows the quoted
        /// reply text above the main link.
        /// </summary>
        public bool IsShowLink {
            get
            {
                if (_data == null)
                {
                    return false;
                }
                return !string.IsNullOrEmpty(_data.mainLinkName);

            }
        }
        /// <summary>
        /// Cached by UpdateItem from the image count, so it is stale until the next refresh.
        /// </summary>
        public bool IsShowTexture
        {
            get
            {
                return _isShowTexture;
            }
        }

        /// <summary>
        /// Example: with data, GGheight 0, IsGetComment false, both links and images: 130 + 60 + 50
        /// + 80 + 220 = 540, plus the two label heights. With null data it returns just 130.
        /// </summary>
        public int Height
        {
            get
            {
                height = 130;
                if (_data == null)
                {
                    return height;
                }
                height += GGheight;
                
                if (!IsGetComment) {
                    height += 60;
                }
                if (IsShowLink)
                {
                    height += 50;
                }
                if (IsUpContent)
                {
                    height += 80;
                }
                if (IsShowTexture)
                {
                    // 230 matches the step UpdateTrans takes in the layout without upper content.
                    // 220 matches the step in the layout with a main link.
                    height += IsShowLink ? 220 : 230;
                }
                // Label heights are read live, so the result depends on the texts that UpdateItem
                // last set.
                height += _cachedView.ContentLabel.height + _cachedView.UpContentLabel.height;
                return height;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            // _cachedView is touched only after base.Init has succeeded.
            _cachedView.uictrl = this;
            return true;
        }

        /// <summary>
        /// Only stores the value. It reaches the layout the next time Height is read.
        /// </summary>
        public void IsCreateGG(int GGHeight)
        {
            GGheight = GGHeight;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                GGheight = 0;
                // showTexture must be non-null for a non-null item, because Count is read
                // directly.
                _isShowTexture = !(_data.showTexture.Count == 0);

                _cachedView.BottomTrans.gameObject.SetActive(!IsGetComment);
                _cachedView.MyCommentGo.SetActive(IsGetComment);

                _uiTrans.gameObject.SetActive(true);
                _cachedView.NameLabel.text = _data.username;
                _cachedView.readNum.text = _data.readNum == 0 ? "阅读" : "阅读 " + CommonTools.ProfitGetYi(_data.readNum);
                _cachedView.duration.text = "[fea001ff]"+_data.registerduration+"[717171FF]天";
                // Every star widget gets the same power value.
                for (int i = 0; i < _cachedView.starState.Length; i++) {
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }

                // The author name is cut shorter when the Jinghua badge is shown. With no badge, a
                // 12-character name becomes 11 characters plus "..."; with the badge, a
                // 10-character name becomes 8 characters plus "...".
                if (_data.Jinghua == null || _data.Jinghua == string.Empty)
                {
                    _cachedView.Jinghua.gameObject.SetActive(false);
                    if (_data.username.Length > 11) {
                        _cachedView.NameLabel.text = _data.username.Substring(0,11)+"...";
                    }
                    
                }
                else
                {
                    _cachedView.Jinghua.gameObject.SetActive(true);
                    _cachedView.Jinghua.text = _data.Jinghua;

                    if (_data.username.Length > 8)
                    {
                        _cachedView.NameLabel.text = _data.username.Substring(0,8) + "...";
                    }
                }
                
                if (IsShowTexture)
                {
                    // Slot 0's parent is the shared container for all image slots, so this shows
                    // or hides the whole strip.
                    _cachedView.ShowTexture[0].transform.parent.gameObject.SetActive(true);

                    // Deactivates all three slots first so that a reused row does not keep images
                    // from an earlier item. The view must hold at least three slots.
                    for (int i = 0; i < 3; i++)
                    {
                        _cachedView.ShowTexture[i].gameObject.SetActive(false);
                    }

                    // Requests at most three images. Clearing mainTexture first also makes
                    // OnClickTexture ignore a slot until its new image is set.
                    for (int i = 0; i < _data.showTexture.Count && i < 3; i++)
                    {
                        _cachedView.ShowTexture[i].mainTexture = null;
                        ResourceManager.Instance.RetrieveUIMaterial(_data.showTexture[i], _cachedView.ShowTexture[i]);
                        _cachedView.ShowTexture[i].alpha = 1;
                    }
                    // The link background grows from 63 to 283 when a linked entry sits above the
                    // images.
                    _cachedView.linkBg.height = IsUpContent ? 263 + 20 : 63;

                }
                else
                {
                    _cachedView.ShowTexture[0].transform.parent.gameObject.SetActive(false);
                    _cachedView.linkBg.height = 63;

                }
                UpdateRank();

                _cachedView.VSprite.SetActive(_data.v);
                _cachedView.VSprite.GetComponent<UISprite>().spriteName=CommonTools.GetVIcon(_data.dl);

                string curLikeLabel = _data.pointNum == 0 ? "赞" : _data.pointNum.ToString();
                _cachedView.MyCommentLikeLabel.text = curLikeLabel;
                _cachedView.LikeLabel.text = curLikeLabel;
                _cachedView.CommentLabel.text = _data.commentNum == 0 ? "评论" : _data.commentNum.ToString();

                // Fixed header positions are reset on each refresh. The badge placement below is
                // measured from the name label.
                _cachedView.ImageSprite.transform.localPosition = new Vector3(-332, -49, 0);
                _cachedView.ImageTexture.transform.localPosition = new Vector3(-332, -49, 0);
                _cachedView.NameLabel.transform.localPosition = new Vector3(-236, -64, 0);
                _cachedView.InfoLabel.transform.localPosition = new Vector3(-236, -130, 0);
                _cachedView.ContentLabel.transform.localPosition = new Vector3(-331, -156, 0);

                _cachedView.arSign.gameObject.SetActive(_data.ar);
                _cachedView.realName.gameObject.SetActive(_data.realname == 2);
                // The sprite becomes "realname2" when realname is 2; otherwise the badge stays
                // hidden.
                string realnameIcon = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realName.spriteName = "realname" + realnameIcon;
                // The badges start a set distance right of the name's width, plus 2 up. Example:
                // with name width 200 at x −236, a v item with ar puts arSign at x 44 (+80) and
                // realName at x 114 (+150). A non-v item without ar puts both at x −26 (+10).
                if (_data.v)
                {
                    
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80) + Vector3.up * 2;
                    if (_data.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 150) + Vector3.up * 2;
                    }
                    else
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80) + Vector3.up * 2;
                    
                    }
                }
                else
                {
                    
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width +10) + Vector3.up * 2;
                    if (_data.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80) + Vector3.up * 2;
                    }
                    else {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 10) + Vector3.up * 2;
                    }
                       
                }
                // The content is the GetHtmlContent result, trimmed, with line breaks removed. The
                // full bracketed token is removed before its shorter form, so the second Replace
                // only catches the cut-off variant.
                if (_changeTextColor)
                {
                    _cachedView.ContentLabel.color = Color.white;

                    _cachedView.ContentLabel.text = CommonTools.GetHtmlContent(_data.content).Trim().Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("[图片]", string.Empty).Replace("[图片", string.Empty);
                }
                else
                {
                    _cachedView.ContentLabel.text = CommonTools.GetHtmlContent(_data.content).Trim().Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("[图片]", string.Empty).Replace("[图片", string.Empty);

                    LimitHeight(_cachedView.ContentLabel);
                }

                // Only these four content types show the address after the publish time.
                if (_data.type == EContentType.Comment || _data.type == EContentType.Dongtai || _data.type == EContentType.Interlocution || _data.type == EContentType.Answer)
                {
                    _cachedView.InfoLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime) )+ " "  + _data.adr;
                }
                else
                {
                    _cachedView.InfoLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime));
                }

                // Avatar source: an empty value uses icon 7, a numeric value is a built-in icon
                // id, and anything else is loaded as a texture.
                if (_data.newImage == null || _data.newImage == string.Empty)
                {
                    _cachedView.ImageTexture.gameObject.SetActive(false);
                    _cachedView.ImageSprite.gameObject.SetActive(true);

                    _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon((int)7);
                }
                else
                {
                    int userid;
                    bool isTexture = !int.TryParse(_data.newImage, out userid);
                    _cachedView.ImageSprite.gameObject.SetActive(!isTexture);
                    _cachedView.ImageTexture.gameObject.SetActive(isTexture);

                    if (isTexture)
                    {

                        // Child 0 of the texture is shown while loading, and LoadTextureComplete
                        // hides it again.
                        _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(true);

                        ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture, LoadTextureComplete);
                    }
                    else
                    {
                        _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(userid);
                    }
                }
                // Both link modes keep LinkTrans visible. The quoted label is used only when a
                // main link also exists.
                if (IsUpContent)
                {
                    if (IsShowLink) {
                        _cachedView.LinkTrans.gameObject.SetActive(true);
                        _cachedView.UpContentLabel.gameObject.SetActive(true);
                        _cachedView.upContentTime.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime));
                     
                       if (string.IsNullOrEmpty(_data.ThreeLinkName))
                        {
                           // Both labels begin with the same colour-tagged time and user-name
                           // text. The quoted text follows that prefix in UpContentLabel.
                           _cachedView.UpContentLabel.text = "[507daf00]" + CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime))+   _data.linkUserName + "xx" + _data.linkName;
                           _cachedView.UpContentUserName.text = "[ffffff00]" + CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime)) + "[507DAFFF]" + _data.linkUserName + "：";
                        }
                        else
                        {
                            _cachedView.UpContentLabel.text = "[507daf00]" + CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime)) + _data.linkUserName + " 回复 " + _data.ThreeLinkName + "xxx" + _data.linkName;
                            _cachedView.UpContentUserName.text = "[ffffff00]" + CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime)) + "[507DAFFF]" + _data.linkUserName + "[4f4f4fff] 回复 [808080ff]" + _data.ThreeLinkName + "：";

                        }
                       // Names at or over 650 wide wrap at 650 by growing in height. The collider
                       // is set to 650×44, with its centre half of each size over (325, −22).
                       if (_cachedView.UpContentUserName.width >= 650)
                       {
                            _cachedView.UpContentUserName.overflowMethod = UILabel.Overflow.ResizeHeight;
                           _cachedView.UpContentUserName.width = 650;
                            _cachedView.UpContentUserName.transform.GetComponent<BoxCollider>().size = new Vector3(650, 44, 0);
                            _cachedView.UpContentUserName.transform.GetComponent<BoxCollider>().center = new Vector3(325, -22, 0);
                       }
                       else
                       {
                           _cachedView.UpContentUserName.overflowMethod = UILabel.Overflow.ResizeFreely;
                       }

                        

                        // This call passes 88 to LimitHeight; the other calls here use its
                        // default.
                        LimitHeight(_cachedView.UpContentLabel, 88);

                        // The main link name gets the same image-token cleanup as the content.
                        _cachedView.linkName.text = _data.mainLinkName.Replace("[图片]", string.Empty).Replace("[图片", string.Empty);
                        LimitHeight(_cachedView.linkName);
                        _cachedView.LinkSprite.spriteName = CommonTools.GetSmallLinkSpriteNameByLinkType(_data.mainLinkType);
                    }
                    else {
                        // Linked entry only: the link uses the grey background and the linked
                        // type's icon, and the quoted label is emptied so its height adds nothing.
                        _cachedView.LinkTrans.gameObject.SetActive(true);
                        _cachedView.linkName.text = _data.linkName.Replace("[图片]", string.Empty).Replace("[图片", string.Empty);
                        LimitHeight(_cachedView.linkName);
                        _cachedView.linkBg.color = UIConstDefine.GreyGroundColor;
                        _cachedView.UpContentLabel.gameObject.SetActive(false);
                        _cachedView.UpContentLabel.text = string.Empty;
                        _cachedView.LinkSprite.spriteName = CommonTools.GetSmallLinkSpriteNameByLinkType(_data.linkType);

                    }
                }
                else
                {
                    _cachedView.UpContentLabel.gameObject.SetActive(false);
                    _cachedView.UpContentLabel.text = string.Empty;

                    _cachedView.LinkTrans.gameObject.SetActive(false);

                    _cachedView.linkName.text = string.Empty;
                }

                // Each pair shows exactly one of like and unlike, following ispoint, in both
                // bottom bars.
                _cachedView.LikeButton.SetActive(!_data.ispoint);
                _cachedView.UnLikeButton.SetActive(_data.ispoint);
                _cachedView.MyCommentLikeButton.SetActive(!_data.ispoint);
                _cachedView.MyCommentUnLikeButton.SetActive(_data.ispoint);

                // UpdateTrans must run after the texts are set, because it measures label heights.
                UpdateTrans();

                // Pinned items register their type and id with the shared dongtai data each time
                // they are displayed.
                if (_data.toptag)
                {
                    AppManager.Instance.DongtaiData.AddTopDongtaiInfo(_data.type, _data.id);
                }
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void UpdateRank() {
            if (rank == 1)
            {
                _cachedView.rank.gameObject.SetActive(true);
                _cachedView.rank.spriteName = "NO1";
            }
            else if (rank == 2)
            {
                _cachedView.rank.gameObject.SetActive(true);
                _cachedView.rank.spriteName = "NO2";
            }
            else if (rank == 3)
            {
                _cachedView.rank.gameObject.SetActive(true);
                _cachedView.rank.spriteName = "NO3";
            }
            else 
            {
                _cachedView.rank.gameObject.SetActive(false);
            }

          
        }
        /// <summary>
        /// Hides the child that UpdateItem turned on before the avatar texture was requested.
        /// </summary>
        private void LoadTextureComplete()
        {
            _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(false);
        }


        /// <summary>
        /// Walks pos downward from 167 below the top, past the content label. Example: content 60,
        /// quote 88, main link and images: pos −227, then −325, LinkTrans −335, pos −395 for the
        /// images, −615 after them, BottomTrans −625.
        /// </summary>
        private void UpdateTrans()
        {
            Vector3 pos = Vector3.down * 167;

            pos += Vector3.down * _cachedView.ContentLabel.height;

            // The quoted reply label sits 25 below the bottom of the content label.
            Vector3 upContentPos = _cachedView.ContentLabel.transform.localPosition + Vector3.down * (_cachedView.ContentLabel.height + 25) ;

            if (IsUpContent)
            {
                if (IsShowTexture)
                {
                    // Images are 200 square when a link block is present, and 210 square
                    // otherwise.
                    for (int i = 0; i < _cachedView.ShowTexture.Count; i++)
                    {
                        _cachedView.ShowTexture[i].width = 200;
                        _cachedView.ShowTexture[i].height = 200;
                    }
                }
                if (IsShowLink)
                {
                    _cachedView.UpContentLabel.transform.localPosition = upContentPos;

                    pos += Vector3.down * _cachedView.UpContentLabel.height + Vector3.down * 10f;
                    _cachedView.LinkTrans.localPosition = pos+Vector3.down*10;
                    pos += Vector3.down * 70;
                    if (IsShowTexture)
                    {
                        _cachedView.ShowTexture[0].transform.parent.transform.localPosition = pos;
                        pos += Vector3.down * 220;
                    }

                    _cachedView.BottomTrans.localPosition = pos+Vector3.down*10;
                    _cachedView.LineSprite.transform.localPosition = pos + Vector3.down * 10 + Vector3.left * 365;
                }
                else
                {
                    _cachedView.LinkTrans.localPosition = pos + Vector3.down * 6;
                    pos += Vector3.down * 80;
                    if (IsShowTexture)
                    {
                        _cachedView.ShowTexture[0].transform.parent.localPosition = pos;
                        pos += Vector3.down * 220;
                    }

                    _cachedView.BottomTrans.localPosition = pos;
                    _cachedView.LineSprite.transform.localPosition = pos + Vector3.down * 7 + Vector3.left * 365;
                }
                // The background is 2 taller than Height in both layouts.
                _cachedView.Bg.height = Height + 2;
            }
            else
            {
               

                if (IsShowTexture)
                {
                    for (int i = 0; i < _cachedView.ShowTexture.Count; i++)
                    {
                        _cachedView.ShowTexture[i].width = 210;
                        _cachedView.ShowTexture[i].height = 210;
                    }
                    _cachedView.ShowTexture[0].transform.parent.localPosition = pos;
                    pos += Vector3.down * 230;
                }

                _cachedView.BottomTrans.localPosition = pos;
                _cachedView.Bg.height = Height + 2;
            }
        }


        #region 点击事件

        /// <summary>
        /// Opens the item itself by its type and id. It assumes Data is set.
        /// </summary>
        public void OnClickDongtai()
        {
            DongtaiManager.Instance.OnLinkClick(_data.type, _data.id);
        }

        /// <summary>
        /// Opens the linked entry, then sends statistics record 34 with this item's id.
        /// </summary>
        public void OnLinkClickHandler()
        {
            if (_data != null)
            {
                DongtaiManager.Instance.OnLinkClick(_data.linkType, _data.linkId);
            }
            StatisticsManager.Instance.SendStatiticsData(34,_data.id,0);
        }
        /// <summary>
        /// Opens the main link, falling back to the linked entry when mainLinkType is 0 or there is
        /// no main link name.
        /// </summary>
        public void OnMainLinkClickHandler() {
            if (_data!=null)
            {
                if (_data.mainLinkType == 0 || _data.mainLinkName == null || _data.mainLinkName==string.Empty) {
                    DongtaiManager.Instance.OnLinkClick(_data.linkType, _data.linkId);
                }
                else
                {
                    DongtaiManager.Instance.OnLinkClick(_data.mainLinkType, _data.mainLinkId);
                }
            }
            StatisticsManager.Instance.SendStatiticsData(34, _data.id, 0);
        }

        /// <summary>
        /// Fetches the article content first. Sharing continues in ShareCallBack once the request
        /// calls back.
        /// </summary>
        public void OnShareClickHandler()
        {
           
            HttpNetworkManager.Instance.SendGetArticleContent((int)_data.type, _data.id, this.ShareCallBack);
        }
        /// <summary>
        /// Share statistics are sent only for the two article types and only when the user has a
        /// phone number, with code 101 or 100. The share itself is passed on for every type.
        /// </summary>
        private void ShareCallBack()
        {
            if (_data.type == EContentType.Artical)
            {
                if (!string.IsNullOrEmpty(AppManager.Instance.UserData.Telephoneno))
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, -1, 101, _data.id, AppManager.Instance.UserData.Telephoneno);
                }
            }
            else if (_data.type == EContentType.DavArtical)
            {
                if (!string.IsNullOrEmpty(AppManager.Instance.UserData.Telephoneno))
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ContentShare, -1, 100, _data.id, AppManager.Instance.UserData.Telephoneno);
                }
            }
            DongtaiManager.Instance.OnShareClickClick(_data);
        }

        /// <summary>
        /// Question and answer items open their own comment view, and all other types open the
        /// general comment list.
        /// </summary>
        public void OnPinglunClickHandler()
        {
            if (_data == null) {
                return;
            }
            if (_data.type == EContentType.Interlocution || _data.type == EContentType.Answer)
            {
                DongtaiManager.Instance.OpenInterlocutionPinglun(_data);
            }
            else
            {
                DongtaiManager.Instance.OnCommentListClick(_data);
            }

            
        }

        /// <summary>
        /// Opens the comment panel for this item with false as the third argument.
        /// </summary>
        public void OnCommentClickHandler()
        {
            if (_data != null)
            {
                CommentManager.Instance.ChangeCommentPanel(_data.type, _data.id, false);
            }
        }

        /// <summary>
        /// True asks to add a like and false, in the unlike handler, to cancel it. These handlers
        /// do not change the buttons themselves.
        /// </summary>
        public void OnLikeClickHandler()
        {
            if (_data != null)
            {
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

        /// <summary>
        /// Opens the author's profile unless canNotClick is set.
        /// </summary>
        public void OnClickUserHandler()
        {
            if (_data != null && !canNotClick)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.user_id);
            }
        }

        /// <summary>
        /// Checks for a url in the content at the last UICamera hit point. A numeric url opens that
        /// user, a non-numeric url does nothing, and no url falls back to opening the item.
        /// </summary>
        public void OnOpenContentUrlUser()
        {
           
                
            if (_cachedView.ContentLabel != null)
            {
                string urlStr = _cachedView.ContentLabel.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(urlStr))
                {
                    int userId;
                    bool isId = int.TryParse(urlStr, out userId);
                    if (isId)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(userId);
                    }
                }
                else {
                    OnClickDongtai();
                }
               
            }
        }
        /// <summary>
        /// Same url rule on the quoted reply label, falling back to OnLinkClickHandler.
        /// </summary>
        public void OnOpenUpContentUrlUser() {
            if (_cachedView.UpContentLabel!=null)
            {
                string urlStr = _cachedView.UpContentLabel.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(urlStr))
                {
                    int userId;
                    bool isId = int.TryParse(urlStr, out userId);
                    if (isId)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(userId);
                    }
                }
                else {
                    OnLinkClickHandler();
                }
            }
        }
        /// <summary>
        /// Same url rule on the main link label, falling back to OnMainLinkClickHandler.
        /// </summary>
        public void OnOpenMainUrlUser()
        {
            if (_cachedView.linkName != null)
            {
                string urlStr = _cachedView.linkName.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(urlStr))
                {
                    int userId;
                    bool isId = int.TryParse(urlStr, out userId);
                    if (isId)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(userId);
                    }
                }
                else
                {
                    OnMainLinkClickHandler();
                }
            }
        }
        /// <summary>
        /// If the other-user panel is already open, its position info and dongtai list are pushed
        /// onto its stacks before the linked user is opened.
        /// </summary>
        public void OnClickLinkUserHandle()
        {
            if (_data != null)
            {
                if (UICtrlOtherUserInfo.Instance.IsInit && UICtrlOtherUserInfo.Instance.IsOpen)
                {
                    UICtrlOtherUserInfo.Instance.ReturnPos.Push(UICtrlOtherUserInfo.Instance.GetPosInfo());
                    UICtrlOtherUserInfo.Instance.CachUserDongtai.Push(UICtrlOtherUserInfo.Instance.dongtaiList);
                }

                UserManager.Instance.OpenOhterUserInfoPanel(_data.linkUserId);
            }
        }

        /// <summary>
        /// Acts only when that slot already holds a texture. The full image list goes to
        /// DongtaiManager and the index picks the first image shown.
        /// </summary>
        public void OnClickTexture(int index)
        {
            if (_data != null)
            {
                if (_cachedView.ShowTexture[index].mainTexture != null)
                {
                    DongtaiManager.Instance.ShowTextureList = _data.showTexture;
                    GUIFrontUIManager.Instance.OpenUI<UICtrlEnlargeTexturePanel>(index);
                }
                
            }
        }

        #endregion
    }


}
