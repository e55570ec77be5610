/*
 * Shows one EDashangInfo row as an avatar plus its number, with a fixed height of 124. Assigning
 * Data refreshes the row, and null hides it.
 */
namespace E
{
    using UnityEngine;

    public class UICtrlItemHeadImage : UICtrlViewItemBase<UIViewItemHeadImage>
    {
        private EDashangInfo _data;


        public UICtrlItemHeadImage()
        {
        }

        public EDashangInfo Data
        {
            get
            {
                return _data;
            }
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
                return 124;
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

        /// <summary>
        /// Avatar source: an empty image uses icon 17, a numeric value is a built-in icon id, and
        /// anything else is loaded into HeadImage. Exactly one of the texture and the sprite is
        /// left active.
        /// </summary>
        public void UpdateItem()
        {
            if (_data != null)
            {
                _uiTrans.gameObject.SetActive(true);
                if (_data.image == null || _data.image == string.Empty)
                {
                    _cachedView.HeadImage.gameObject.SetActive(false);
                    _cachedView.HeadSprite.gameObject.SetActive(true);

                    _cachedView.HeadSprite.spriteName = CommonTools.GetUserIcon((int)17);
                }
                else
                {
                    int userid;
                    bool isTexture = !int.TryParse(_data.image, out userid);
                    if (isTexture)
                    {

                        ResourceManager.Instance.RetrieveUIMaterial(_data.image, _cachedView.HeadImage, LoadTextureComplete);
                    }
                    else
                    {
                        _cachedView.HeadSprite.spriteName = CommonTools.GetUserIcon(userid);
                    }
                    _cachedView.HeadImage.gameObject.SetActive(isTexture);
                    _cachedView.HeadSprite.gameObject.SetActive(!isTexture);
                }


                _cachedView.num.text = _data.num.ToString();
                
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Passed as the load callback but does nothing.
        /// </summary>
        private void LoadTextureComplete()
        {

        }
    }

}
