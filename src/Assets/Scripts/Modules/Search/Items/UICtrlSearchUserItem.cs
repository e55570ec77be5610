    /*
     * Shows one user row in the search results: assigning Data stores the UserInfo and redraws the
     * name and avatar at once, and a click records two statistics and opens that user's profile.
     * An empty newImage shows a fixed built-in icon, a numeric newImage picks the built-in icon
     * with that number, and any other string is loaded as a UI material into DavImage.
     */
    using UnityEngine;
namespace E
{
    public class UICtrlSearchUserItem : UICtrlViewItemBase<UIViewSearchUserItem>
    {
        private UserInfo _data;
        public override bool Init(Transform parent, Vector3 pos)
        {
            if(!base.Init(parent, pos)) {
                return false;
            }
            // Gives the view a reference back to this controller.
            _cachedView.uictrl = this;
            return true;
        }

        /// <summary>
        /// The property can only be set. Setting it redraws the row immediately, and UpdateUserInfo
        /// dereferences _data, so assigning null would throw.
        /// </summary>
        public UserInfo Data
        {
            set {
                _data = value;
                UpdateUserInfo();
            }
        }
        private void UpdateUserInfo()
        {
            _cachedView.userName.text = _data.nameSummary;
            // 头像
            if(_data.newImage==null||_data.newImage==string.Empty) {
                _cachedView.DavImage.gameObject.SetActive(false);
                _cachedView.userImage.gameObject.SetActive(true);
                _cachedView.userImage.spriteName = CommonTools.GetUserIcon(7);
            }
            else {
                int id;
                // A value such as "12" parses, so the built-in icon 12 is used. A value such as
                // "avatar01" fails to parse, so it is treated as a material name for DavImage.
                bool isdav = !int.TryParse(_data.newImage, out id);
                if(isdav) {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.DavImage);
                } else {
                    _cachedView.userImage.spriteName = CommonTools.GetUserIcon(id);
                }

                // Exactly one of the two image objects is left visible.
                _cachedView.DavImage.gameObject.SetActive(isdav);
                _cachedView.userImage.gameObject.SetActive(!isdav);
            }
        }

        public void OnClickHandler()
        {
            // 统计:搜索关键字
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchKeyWord, telephoneno: AppManager.Instance.UserData.Telephoneno, tmpId: UICtrlSearchPanel.Instance.SearchText);

            UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
            // 统计:搜索关键字结果——用户
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchUser, telephoneno: _data.userid.ToString());
        }
    }
}
