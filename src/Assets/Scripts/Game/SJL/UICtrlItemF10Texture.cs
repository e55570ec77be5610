/*
 * Shows one image inside the F10 info view. When the image from SetImg loads, it is sized to a
 * fixed height of 240, the owning view repositions its items, and the picture is tagged with its
 * URL.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemF10Texture : UICtrlViewItemBase<UIViewItemF10Texture>
    {
        /// <summary>
        /// Owner view; it must be assigned before an image finishes loading, since the load
        /// callback calls it.
        /// </summary>
        public UICtrlF10Info uictrl;

        public UICtrlItemF10Texture()
        {
        }
        public float Width
        {
            get
            {
                return _cachedView.Texture.width;
            }
        }
        public float Height
        {
            get
            {
                return _cachedView.Texture.height;
            }
        }
        public void SetImg(string img)
        {
            _cachedView.Texture.MakePixelPerfect();
            _cachedView.Texture.gameObject.SetActive(false);
            ResourceManager.Instance.RetrieveUIMaterial(img, _cachedView.Texture,()=> {
                // Free lets MakePixelPerfect take the image's own size, and BasedOnHeight then
                // keeps that ratio when the height is forced, so an 800 by 600 image ends at 320
                // by 240.
                _cachedView.Texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                _cachedView.Texture.MakePixelPerfect();
                _cachedView.Texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                _cachedView.Texture.height = 240;
                _cachedView.Texture.depth = 50;
                uictrl.UpdateUICtrlItemF10Position();
                var pic = _cachedView.Texture.gameObject.GetComponent<UIViewPicTexture>();
                if (pic == null)
                    pic = _cachedView.Texture.gameObject.AddComponent<UIViewPicTexture>();
                pic.PicUrl = img;
                uictrl.ScrollViewBG.spriteName = null;
            });
            _cachedView.Texture.gameObject.SetActive(true);
        }
    }
}
