/*
 * Fills one user entry in a list from a UserInfo record: name, days, star power, counts, avatar,
 * follow buttons and badges, with the badges placed after the name. Setting Data redraws the
 * entry, and null hides it. Each item listens for OnUpdateAttentionInfo and, when the id matches
 * its shown user, copies the follow state from OtherUserData and redraws. Clicks open that user's
 * page after sending search statistics, or send follow and unfollow requests.
 */
using UnityEngine;

namespace E
{
    public class UICtrlUserInfoItem : UICtrlViewItemBase<UIViewUserInfoItem>
    {

        private bool _changeNameColor = false;

        public bool ChangeNameColor
        {
            set { 
                _changeNameColor = value;
            }
        }
        public override bool Init(Transform parent,Vector3 pos)
        {
            if (!base.Init(parent,pos))
                return false;
            _cachedView.uictrl = this;
            // The listener is added on each Init; the handler acts only for this item's own user
            // id.
            Messenger<int>.AddListener("OnUpdateAttentionInfo", OnUpdateAttentionInfo);
            return true;
        }

        private UserInfo _data;
        public UserInfo Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Every assignment, null included, redraws at once.
                _data = value;
                UpdateUserInfo();
            }
        }

        private void UpdateUserInfo()
        {
            if (_data != null)
            {
                if(_changeNameColor==true)
                    _cachedView.userName.text = _data.username ;
                else
                    _cachedView.userName.text = _data.username ;
                // Colour codes wrap the number and the day text separately.
                _cachedView.duration.text = "[fea001ff]" + _data.duration + "[717171FF]天";
                // Every star receives the same power value.
                for (int i = 0; i < _cachedView.stars.Length; i++)
                {
                    _cachedView.stars[i].ChangeStarpower(_data.power);
                }
                _cachedView.infoLabel.text = "动态：" + _data.dongtainum + "条  粉丝：" + _data.fansNum + "人  关注：" + _data.attentionNum + "人";
                // A null or empty avatar falls back to built-in icon 7.
                if(_data.newImage == null || _data.newImage == string.Empty)
                {
                    _cachedView.DavImage.gameObject.SetActive(false);
                    _cachedView.userImage.gameObject.SetActive(true);
                    _cachedView.userImage.spriteName = CommonTools.GetUserIcon(7);
                }
                else
                {
                    int i;

                    // isInt is true when newImage does not parse as an integer: such a value is
                    // loaded as a material into DavImage, with normabelImage shown until the load
                    // callback hides it; a value such as "3" selects built-in icon 3 instead.
                    bool isInt = !int.TryParse(_data.newImage,out i);
                    if(isInt)
                    {
                        _cachedView.normabelImage.SetActive(true);
                        ResourceManager.Instance.RetrieveUIMaterial(_data.newImage,_cachedView.DavImage,()=>{
                            _cachedView.normabelImage.SetActive(false);
                        });
                    }
                    else
                    {
                        _cachedView.userImage.spriteName = CommonTools.GetUserIcon(i);
                    }
                    _cachedView.DavImage.gameObject.SetActive(isInt);
                    _cachedView.userImage.gameObject.SetActive(!isInt);
                }

                // The current user's own entry hides the background and both follow buttons; for
                // anyone else exactly one of follow and unfollow is visible.
                if(AppManager.Instance.UserData.UserId == _data.userid)
                {
                    _cachedView.Bg.SetActive(false);
                    _cachedView.guanzhu.SetActive(false);
                    _cachedView.quxiaoGuanzhu.SetActive(false);
                }
                else
                {
                    _cachedView.Bg.SetActive(true);
                    _cachedView.guanzhu.SetActive(!_data.isAttation);
                    _cachedView.quxiaoGuanzhu.SetActive(_data.isAttation);
                }

                _cachedView.arSign.gameObject.SetActive(_data.ar);
                // The realname badge shows only at value 2, with sprite realname2; otherwise it is
                // hidden and set to sprite realname.
                _cachedView.realname.gameObject.SetActive(_data.realname == 2);
                string n = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realname.spriteName = "realname"+n;

                // Badges sit after the name, offset by its width: with a V icon AR is at width +
                // 120 and realname at +190 after AR or +120 without; without it AR is at +50 and
                // realname at +120 or +50, all raised 3 units. A 200-wide name with V and AR puts
                // realname 390 right of the name.
                if(_data.isdav)
                {
                   _cachedView.v.gameObject.SetActive(true);
                    _cachedView.v.spriteName = CommonTools.GetVIcon (_data.dl);
                    _cachedView.arSign.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width+120) + Vector3.up * 3f;
                    if (_data.ar)
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 190) + Vector3.up * 3f;
                    }
                    else
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 120) + Vector3.up * 3f;
                    }
                }
                else
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 50) + Vector3.up * 3f;
                    _cachedView.v.gameObject.SetActive(false);
                    if (_data.ar)
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 120) + Vector3.up * 3f;
                    }
                    else
                    {
                        _cachedView.realname.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 50) + Vector3.up * 3f;
                    }
                }
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        private void OnUpdateAttentionInfo(int userid)
        {
            // Only an active item redraws here; a hidden one shows fresh state when Data is next
            // set.
            if (_data != null && _data.userid == userid && _uiTrans.gameObject.activeSelf)
            {
                UserInfo tempDate = AppManager.Instance.OtherUserData.GetOtherUserData(userid);
                _data.isAttation = tempDate.isAttation;
                UpdateUserInfo();
            }
        }
        /// <summary>
        /// 打开个人用户界面
        /// </summary>
        public void OnClickHandler()
        {
            if (_data != null)
            {
                int uid = 0;
                uid = _data.userid;
                // Two statistics go out before the page opens: the clicked user id, then the
                // current user's phone number with the search text.
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchUser, -1, -1, -1, uid.ToString(), null); ;
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchKeyWord, -1, -1, -1, AppManager.Instance.UserData.Telephoneno, UICtrlSearchPanel.Instance.SearchText); ;
                UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
            }
        }

        public void OnGuanzhuClickHandler()
        {
            if (_data != null)
            {
                // true asks to follow; the unfollow handler below sends false for the same user.
                AppManager.Instance.UserData.SendAttentionRequest(_data.userid, true);
            }
        }

        public void OnCancelGuanzhuClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.UserData.SendAttentionRequest(_data.userid, false);
            }
        }


    }
}
