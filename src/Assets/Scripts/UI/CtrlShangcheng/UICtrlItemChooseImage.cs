/*
 * One selectable user image in a picker. Setting ImageId picks the sprite named by the id followed
 * by "UserIcon". A click sets IsRefreshImage in the user data and passes the id to the owning
 * panel's OnChangeUserImage, so uictrl must be assigned first.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemChooseImage : UICtrlViewItemBase<UIViewItemChooseImage>
    {
        public UICtrlChooseImagePanel uictrl;
        private int _imageId;

        public int ImageId
        {
            set
            {
                _imageId = value;
                _cachedView.Image.spriteName = _imageId + "UserIcon";
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void OnClickHandler()
        {
            AppManager.Instance.UserData.IsRefreshImage = true;
            uictrl.OnChangeUserImage(_imageId);
        }
    }
}
