/*
 * Renders one entry of a list of likes from an ELikeInfo. Assigning Data runs UpdateItem, which
 * fills the name, badges, duration, stars, a fixed action text, time and address, avatar and link
 * label. The badges are laid out to the right of the name, based on its current width.
 * OnOpenUrlUser turns a tap on the link label into either a user profile or the item's own link.
 * Height is fixed at 266.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item like me info.
    /// </summary>
    public class UICtrlItemLikeMeInfo : UICtrlViewItemBase<UIViewItemLikeMeInfoList>
    {
        private ELikeInfo _data;
        public ELikeInfo Data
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
                return 266;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                this._uiTrans.gameObject.SetActive(true);
                _cachedView.NameLabel.text = _data.username;
                // The v badge's visibility comes from _data.v, and its sprite is chosen by dl.
                _cachedView.v.gameObject.SetActive(_data.v);
                _cachedView.v.spriteName = CommonTools.GetVIcon(_data.dl);
                _cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";

                for (int i = 0; i < _cachedView.starState.Length; i++)
                {
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }
                // Badge offsets use NameLabel.width, so they follow the name text set just above;
                // v sits 10 units past the end of the name.
                _cachedView.v.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 10);

                _cachedView.ar.gameObject.SetActive(_data.ar);
                // realname is shown only when the value is 2, with sprite realname2; for any other
                // value it is hidden.
                _cachedView.realname.gameObject.SetActive(_data.realname == 2);
                string realstate = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realname.spriteName = "realname" + realstate;

                // Each badge that is shown pushes the next one right. With a name width of 100, v
                // and ar both shown puts ar at 180 and realname at 260 from the name's origin;
                // with neither shown, both sit at 110.
                if (_data.v)
                {
                    _cachedView.ar.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80);
                    if (_data.ar)
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 160);
                    }
                    else
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80);
                    }
                }
                else
                {
                    _cachedView.ar.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 10);
                    if (_data.ar)
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80);
                    }
                    else
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 10);
                    }
                }

                _cachedView.ContentLabel.text = "赞了我";
                // The formatted time is followed by a space and the address.
                _cachedView.InfoLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.time)) + " " + _data.adr;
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
                    // A numeric value picks a built-in icon; any other string is loaded as a
                    // texture with an empty callback.
                    bool isIcon = !int.TryParse(_data.newImage, out iconIndex);
                    _cachedView.ImageSprite.gameObject.SetActive(!isIcon);
                    _cachedView.ImageTexture.gameObject.SetActive(isIcon);
                    if (isIcon)
                    {
                        ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture, () => { });
                    }
                    else
                    {
                        _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(iconIndex);
                    }
                }
                _cachedView.linkName.text = _data.linkName;
                _cachedView.LinkSprite.spriteName = CommonTools.GetSmallLinkSpriteNameByLinkType(_data.type);
            }
            else
            {
                this._uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnLinkClickHandler()
        {
            if (_data != null)
            {
                DongtaiManager.Instance.OnLinkClick(this._data.type, this._data.orderId);
            }
        }

        public void OnClickButtonHandler()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(this._data.uid);
            }
        }

        /// <summary>
        /// Finds the tapped link from UICamera.lastHit.point, so it depends on being called during
        /// the click that hit this label.
        /// </summary>
        public void OnOpenUrlUser()
        {
            if (_cachedView.linkName != null)
            {
                string url = _cachedView.linkName.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(url))
                {
                    int userId;
                    // A link that parses as an int opens that user's profile and a non-numeric
                    // link is ignored; a tap that finds no link at all falls through to
                    // OnLinkClickHandler.
                    bool isUserUrl = int.TryParse(url, out userId);
                    if (isUserUrl)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(userId);
                    }
                }
                else
                {
                    OnLinkClickHandler();
                }
            }
        }
    }
}
