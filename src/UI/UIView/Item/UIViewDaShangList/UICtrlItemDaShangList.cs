/*
 * Fills one list row either from an ELikeInfo or from an EDashangInfo, using the same bound view
 * for both. Assigning Data runs UpdateItem, which shows the avatar, name, duration, star power,
 * date, link title and link icon, and sets the background to 241. Assigning Dashang runs
 * UpdateHeadItem, which fills the same widgets but hides the link block and sets the background to
 * 137. Height reports one of those two sizes from UnLinkTrans. The click handlers read only _data
 * and never _dashang.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item da shang list
    /// </summary>
    public class UICtrlItemDaShangList : UICtrlViewItemBase<UIViewItemDaShangList>
    {
        /// <summary>
        /// Row data for the link layout, and the only data the click handlers use.
        /// </summary>
        private ELikeInfo _data;

        /// <summary>
        /// Setting this redraws the row at once; a null value hides the row instead.
        /// </summary>
        public ELikeInfo Data
        {
            get { return this._data; }
            set
            {
                this._data = value;
                this.UpdateItem();
            }
        }

        /// <summary>
        /// Head-row data; its setter runs UpdateHeadItem and leaves _data as it was.
        /// </summary>
        private EDashangInfo _dashang;

        public EDashangInfo Dashang
        {
            get { return _dashang; }
            set
            {
                _dashang = value;
                UpdateHeadItem();
            }
        }

        /// <summary>
        /// Height reads only this flag and not which setter ran, so the flag has to agree with the
        /// layout that Data or Dashang produced.
        /// </summary>
        public bool UnLinkTrans = false;

        /// <summary>
        /// Returns the same 137 and 241 that UpdateHeadItem and UpdateItem write to bg.height, so a
        /// list that spaces rows by Height keeps them in line with their backgrounds.
        /// </summary>
        public int Height
        {
            get
            {
                if (UnLinkTrans)
                {
                    return 137;
                }
                else
                {
                    return 241;
                }
            }
        }

        #region UnityMethod
        /// <summary>
        /// The base Init runs first; when it returns false, the view's back-reference is not set
        /// and false is passed on.
        /// </summary>
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            this._cachedView.uictrl = this;
            return true;
        }
        #endregion
        public void UpdateItem()
        {
            if (_data != null)
            {
                this._uiTrans.gameObject.SetActive(true);
                // A null or empty image falls back to the built-in icon at index 17.
                if (_data.newImage == null || _data.newImage == string.Empty)
                {
                    _cachedView.UserTexture.gameObject.SetActive(false);
                    _cachedView.UserImage.gameObject.SetActive(true);
                    _cachedView.UserImage.spriteName = CommonTools.GetUserIcon(17);
                }
                else
                {
                    int iconIndex;
                    // A value that parses as an int is used as a built-in icon index, so "5" shows
                    // GetUserIcon(5); any other string is passed to RetrieveUIMaterial as a
                    // texture source.
                    bool isIcon = !int.TryParse(_data.newImage, out iconIndex);
                    // Only one of sprite and texture is left active for the avatar.
                    _cachedView.UserImage.gameObject.SetActive(!isIcon);
                    _cachedView.UserTexture.gameObject.SetActive(isIcon);
                    if (isIcon)
                    {
                        ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.UserTexture);
                    }
                    else
                    {
                        _cachedView.UserImage.spriteName = CommonTools.GetUserIcon(iconIndex);
                    }
                }

                _cachedView.NameLabel.text = _data.username;
                // Two inline color tags give the number one color and the day suffix another.
                _cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";

                // Every star widget gets the same power value.
                for (int i = 0; i < _cachedView.starState.Length; i++)
                {
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }
                // The year, month and day are joined with hyphens and no zero padding, so
                // single-digit months and days stay one digit.
                _cachedView.TimeInfo.text = CommonTools.getDateTime(_data.time).Year.ToString() + "-" + CommonTools.getDateTime(_data.time).Month.ToString()
                  + "-" + CommonTools.getDateTime(_data.time).Day.ToString();
                _cachedView.TitleLabel.text = _data.linkName;
                _cachedView.LinkSprite.spriteName = CommonTools.GetSmallLinkSpriteNameByLinkType(_data.type);

                _cachedView.num.text = "打赏" + _data.num;
                // This matches the 241 that Height returns when UnLinkTrans is false.
                _cachedView.bg.height = 241;
                _cachedView.linkTrans.gameObject.SetActive(true);
                // The divider is moved after the height change so it sits on the new bottom edge.
                _cachedView.line.localPosition = new Vector3(0, -_cachedView.bg.height, 0);
            }
            else
            {
                // Null data hides the row but leaves the widgets holding their last values.
                this._uiTrans.gameObject.SetActive(false);
            }

        }


        /// <summary>
        /// Fills the shared widgets from _dashang with the same avatar rule as UpdateItem, but
        /// clears the title, uses a different count prefix and shrinks the background to 137.
        /// </summary>
        public void UpdateHeadItem()
        {
            if (_dashang != null)
            {
                this._uiTrans.gameObject.SetActive(true);
                // The head row has no link; UpdateItem turns this back on if the row is later
                // refilled through Data.
                _cachedView.linkTrans.gameObject.SetActive(false);
                if (_dashang.image == null || _dashang.image == string.Empty)
                {
                    _cachedView.UserTexture.gameObject.SetActive(false);
                    _cachedView.UserImage.gameObject.SetActive(true);
                    _cachedView.UserImage.spriteName = CommonTools.GetUserIcon(17);
                }
                else
                {
                    int iconIndex;
                    bool isIcon = !int.TryParse(_dashang.image, out iconIndex);
                    _cachedView.UserImage.gameObject.SetActive(!isIcon);
                    _cachedView.UserTexture.gameObject.SetActive(isIcon);
                    if (isIcon)
                    {
                        ResourceManager.Instance.RetrieveUIMaterial(_dashang.image, _cachedView.UserTexture);
                    }
                    else
                    {
                        _cachedView.UserImage.spriteName = CommonTools.GetUserIcon(iconIndex);
                    }
                }

                _cachedView.NameLabel.text = _dashang.username;
                _cachedView.duration.text = "[fea001ff]" + _dashang.registerduration + "[717171FF]天";

                for (int i = 0; i < _cachedView.starState.Length; i++)
                {
                    _cachedView.starState[i].ChangeStarpower(_dashang.power);
                }
                _cachedView.TimeInfo.text = CommonTools.getDateTime(_dashang.time).Year.ToString() + "-" + CommonTools.getDateTime(_dashang.time).Month.ToString()
                  + "-" + CommonTools.getDateTime(_dashang.time).Day.ToString();
                _cachedView.TitleLabel.text = string.Empty;
                _cachedView.num.text = "已打赏" + _dashang.num;
                _cachedView.bg.height = 137;
                _cachedView.line.localPosition = new Vector3(0, -_cachedView.bg.height, 0);
            }
            else
            {
                this._uiTrans.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Opens the linked content by type and orderId; does nothing while _data is null.
        /// </summary>
        public void OnLinkClickHandler()
        {
            if (_data != null)
            {
                DongtaiManager.Instance.OnLinkClick(this._data.type, this._data.orderId);
            }
        }

        /// <summary>
        /// Opens the profile for the uid held in _data.
        /// </summary>
        public void OnClickButtonHandler()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(this._data.uid);
            }
        }
    }
}
