/*
 * Fills one article block with a paragraph and, optionally, an image. The text and font are set at
 * once. When an image URL is given, the texture is activated and a load is started; its callback
 * sizes the image to a fixed width below the text, makes it clickable and asks the parent list to
 * lay out again. Height includes the texture only while it is active, so the parent layout depends
 * on that state.
 */
namespace E
{
    public class UICtrlItemInformationArticle : UICtrlViewItemBase<UIViewItemInformationArticle>
    {
        /// <summary>
        /// Used inside the image callback, so it must be set before that callback runs.
        /// </summary>
        public UICtrlAllInformationArticle uictrl;
        /// <summary>
        /// 高度
        /// </summary>
        public float Height
        {
            get
            {
                if (_cachedView.ContentTexture.gameObject.activeSelf)
                {
                    // Includes the texture's current height, which becomes final only after the
                    // load callback resizes it.
                    return _cachedView.ContentLabel.height + _cachedView.ContentTexture.height;
                }
                return _cachedView.ContentLabel.height;
            }
        }
       
        public void UpdateItem(string picurl, string content, UnityEngine.Vector3 position, EWhichFont font)
        {
            _uiTrans.gameObject.SetActive(true);

            // Hidden first so a reused block without an image does not keep the last image's
            // height.
            _cachedView.ContentTexture.gameObject.SetActive(false);

            _cachedView.ContentLabel.text = content;

            ChangeFont(font);

            if (!string.IsNullOrEmpty(picurl))
            {
                ResourceManager.Instance.RetrieveUIMaterial(picurl, _cachedView.ContentTexture, () =>
                    {
                        // Clears the aspect lock to take the native size, then locks to width, so
                        // width 666 scales height; e.g. 333x200 becomes 666x400.
                        _cachedView.ContentTexture.MakePixelPerfect();
                        // Places the image right below the label by subtracting the label's height
                        // from its y.
                        _cachedView.ContentTexture.cachedTransform.localPosition = new UnityEngine.Vector3(_cachedView.ContentTexture.cachedTransform.localPosition.x, _cachedView.ContentLabel.cachedTransform.localPosition.y - _cachedView.ContentLabel.height);
                        _cachedView.ContentTexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                        _cachedView.ContentTexture.MakePixelPerfect();
                        _cachedView.ContentTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                        _cachedView.ContentTexture.width = 666;
                        _cachedView.ContentTexture.depth = 50;

                        // Adds a collider only if none exists, so reused blocks do not stack extra
                        // components.
                        UnityEngine.BoxCollider collider = _cachedView.ContentTexture.gameObject.GetComponent<UnityEngine.BoxCollider>();
                        if (collider == null)
                        {
                            _cachedView.ContentTexture.gameObject.AddComponent<UnityEngine.BoxCollider>();
                        }

                        UIViewPicTexture viewPic = _cachedView.ContentTexture.gameObject.GetComponent<UIViewPicTexture>();
                        if (viewPic == null)
                        {
                            viewPic = _cachedView.ContentTexture.gameObject.AddComponent<UIViewPicTexture>();
                            _cachedView.ContentTexture.ResizeCollider();
                        }
                        viewPic.PicUrl = picurl;
                        // Re-stacks all blocks now that this block's height has changed.
                        uictrl.UpdateArtilePosition(position);
                    },null, false);
                _cachedView.ContentTexture.gameObject.SetActive(true);
            }
        }

        public void ChangeFont(EWhichFont font)
        {
            // Unlisted font values leave the current size unchanged.
            switch (font)
            {
                case EWhichFont.BigFont:
                    _cachedView.ContentLabel.fontSize = 34;
                    break;
                case EWhichFont.MidFont :
                    _cachedView.ContentLabel.fontSize = 30;
                    break;
                case EWhichFont.SmallFont:
                    _cachedView.ContentLabel.fontSize = 26;
                    break;
            }
            // Refits the label collider to the text size just set.
            _cachedView.ContentLabel.ResizeCollider();
        }
    }
}
