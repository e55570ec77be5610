/*
 * Renders one user row from UserInfo with avatar, badges, counts and follow controls, and keeps it
 * in step with follow changes. Init subscribes OnUpdateAttentionInfo to the
 * "OnUpdateAttentionInfo" message. When that message carries this row's userid and the row is
 * active, the row fetches the user again from OtherUserData and redraws. Unfollow goes through a
 * confirmation tip before the attention request is sent. Opening a profile while the attention
 * list is open first pushes that list's scroll position and item list onto its stacks.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item user info.
    /// </summary>
    public class UICtrlItemUserInfo : UICtrlViewItemBase<UIViewItemUserInfo>
    {
        private UserInfo _data;
        public UserInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        public int Height
        {
            get
            {
                return 120;
            }
        }

        #region UnityMethod
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            _cachedView.uictrl = this;
            // Registered on each successful Init; the handler itself filters by userid and by
            // activeSelf.
            Messenger<int>.AddListener("OnUpdateAttentionInfo", OnUpdateAttentionInfo);
            return true;
        }
        #endregion

        public void UpdateItem()
        {
            if (_data != null)
            {
                this._uiTrans.gameObject.SetActive(true);
                _cachedView.NameLabel.text = _data.username;
                // Two inline color tags give the number one color and the day suffix another.
                _cachedView.duration.text = "[fea001ff]" + _data.duration + "[717171FF]天";
                for (int i = 0; i < _cachedView.starState.Length; i++)
                {
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }
                // The post, follow and fan counts are joined into one label.
                _cachedView.InfoLabel.text = "动态：" + _data.dongtainum + " 关注：" + _data.attentionNum + " 粉丝：" + _data.fansNum;
               
                if (_data.newImage == null || _data.newImage == string.Empty)
                {
                    _cachedView.ImageTexture.gameObject.SetActive(false);
                    _cachedView.ImageSprite.gameObject.SetActive(true);
                    // A null or empty image falls back to the built-in icon 7.
                    _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(7);
                }
                else
                {
                    int iconIndex;
                    // A numeric value picks a built-in icon; any other string loads as a texture,
                    // with normabelImage visible until the load callback hides it.
                    bool isIcon = !int.TryParse(_data.newImage, out iconIndex);
                    if (isIcon)
                    {
                        _cachedView.normabelImage.SetActive(true);
                        ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture, ()=> { _cachedView.normabelImage.SetActive(false); });
                    }
                    else
                    {
                        _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(iconIndex);
                    }
                    // Set after the branch, so only one of the two avatar widgets stays active.
                    _cachedView.ImageSprite.gameObject.SetActive(!isIcon);
                    _cachedView.ImageTexture.gameObject.SetActive(isIcon);
                }
                // On the viewer's own row, both follow buttons and Bg are hidden; otherwise
                // isAttation decides which one of GuanzhuGo and QuxiaoGuanzhuGo shows.
                if (AppManager.Instance.UserData.UserId == _data.userid)
                {
                    _cachedView.GuanzhuGo.SetActive(false);
                    _cachedView.QuxiaoGuanzhuGo.SetActive(false);
                    _cachedView.Bg.SetActive(false);
                }
                else
                {
                    _cachedView.Bg.SetActive(true);
                    _cachedView.GuanzhuGo.SetActive(!_data.isAttation);
                    _cachedView.QuxiaoGuanzhuGo.SetActive(_data.isAttation);
                }


                _cachedView.arSign.gameObject.SetActive(_data.ar);
                // realname is shown only when the value is 2, with sprite realname2.
                _cachedView.realname.gameObject.SetActive(_data.realname == 2);
                string realstate = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realname.spriteName = "realname" + realstate;
                // With isdav, v is shown and the later badges start further right. E.g. with a
                // name width of 100, v plus ar puts arSign at 210 and realname at 270; ar without
                // v gives 140 and 200; with neither, both sit at 140.
                if (_data.isdav)
                {
                    _cachedView.v.gameObject.SetActive(true);
                    _cachedView.v.spriteName = CommonTools.GetVIcon(_data.dl);
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 110);
                    if (_data.ar)
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 170);
                    }
                    else
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 110);
                    }
                }
                else
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 40);
                    _cachedView.v.gameObject.SetActive(false);
                    if (_data.ar)
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 100);
                    }
                    else
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 40);
                    }
                }
            }
            else
            {
                this._uiTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called when a user's attention information is updated.
        /// </summary>
        /// <param name="userid">Userid.</param>
        private void OnUpdateAttentionInfo(int userid)
        {
            // Ignores other users and hidden rows; _data is replaced by the fetched object, not
            // merged into.
            if (_data != null && _data.userid == userid && this._uiTrans.gameObject.activeSelf)
            {
                _data = AppManager.Instance.OtherUserData.GetOtherUserData(userid);
                UpdateItem();
            }
        }

        public void OnClickHandler()
        {
            if (_data != null)
            {
                // The list's state is pushed only when the attention list is both initialised and
                // open.
                if (UICtrlUserAttentionList.Instance.IsInit && UICtrlUserAttentionList.Instance.IsOpen)
                {
                    UICtrlUserAttentionList.Instance.ReturnPos.Push(UICtrlUserAttentionList.Instance.GetScrollPos());
                    UICtrlUserAttentionList.Instance.CachUserInfo.Push(UICtrlUserAttentionList.Instance.itemlist);
                }
                UserManager.Instance.OpenOhterUserInfoPanel(this._data.userid);
            }
        }

        /// <summary>
        /// Sends a follow request; the row itself is not changed here.
        /// </summary>
        public void OnGuanzhuClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.UserData.SendAttentionRequest(_data.userid, true);
            }
        }

        public void OnCancelGuanzhuClickHandler()
        {
            // Registers OnUnGuanzhuClickHandler as the tip's sure action, so the request waits for
            // that confirmation.
            UITipsManager.Instance.ShowSureOrCancel("确定不再关注TA？");
            UITipsManager.Instance.OnSureClickTips = OnUnGuanzhuClickHandler;
        }

        /// <summary>
        /// Sends the unfollow request for this row's user; does nothing while _data is null.
        /// </summary>
        public void OnUnGuanzhuClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.UserData.SendAttentionRequest(_data.userid, false);
            }
        }
    }
}
