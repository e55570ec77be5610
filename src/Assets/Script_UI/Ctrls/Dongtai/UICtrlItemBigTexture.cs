/*
 * Shows one image at full size inside the enlarge panel. Setting ImgUrl loads the material, and
 * CompleteLoad then fits the texture to a fixed width. Pinch gestures scale the item and switch it
 * from list scrolling to free dragging, and each scale step is reported to
 * UICtrlEnlargeTexturePanel.Instance. Once pinched, Update keeps the texture's vertical position
 * within bounds derived from its scaled height.
 */
using System;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 用来显示一个大图片文件
    /// </summary>
    public class UICtrlItemBigTexture : UICtrlViewItemBase<UIViewItemBigTexture>
    {
        public UICtrlEnlargeTexturePanel minctrl;
        private string _imgUrl;

        public bool isvisual = false;

        /// <summary>
        /// Set by PinchEvent; Update clamps only the item whose transform name this string
        /// contains.
        /// </summary>
        private string _index;

        public int id;
        public UICtrlItemBigTexture()
        { }
        public string ImgUrl
        {
            set
            {
                _imgUrl = value;
                // Assigning a URL starts loading at once.
                UpdateItem();
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            return true;
        }
        public void UpdateItem()
        {
            UIDragDropItem drop = _cachedView.texture.GetComponent<UIDragDropItem>();
            UIDragScrollView scroll = _cachedView.texture.GetComponent<UIDragScrollView>();
            BoxCollider box = _cachedView.texture.GetComponent<BoxCollider>();
            // A fresh image scrolls with the list rather than being dragged on its own.
            drop.enabled = false;
            scroll.enabled = true;
            box.enabled = true;
            // CompleteLoad runs once the material has been retrieved.
            ResourceManager.Instance.RetrieveUIMaterial(_imgUrl, _cachedView.texture, CompleteLoad, null, true);
            _cachedView.texture.alpha = 1;
        }

        public void OnClickTapClose()
        {
            this.minctrl.OnClickCloseTap();
        }

        void CompleteLoad()
        {
            // Free plus MakePixelPerfect gives native size; BasedOnWidth then ties height to
            // width, so width 666 scales a 1000x2000 image to 666x1332.
            _cachedView.texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            _cachedView.texture.MakePixelPerfect();
            _cachedView.texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            _cachedView.texture.MakePixelPerfect();
            _cachedView.texture.width = 666;
            _cachedView.texture.alpha = 1;
        }

        /// <summary>
        /// 触摸缩放方法
        /// </summary>
        /// <param name="gesture"></param>
        public void PinchEvent(PinchGesture gesture, string index)
        {
            _index = index;
            UIDragDropItem drop = this.UITrans.GetComponent<UIDragDropItem>();
            UIDragScrollView scroll = this.UITrans.GetComponent<UIDragScrollView>();
            drop.enabled = true;
            scroll.enabled = false;


            float localScale = UITrans.localScale.x;
            // Each 80 units of pinch delta change scale by 1, so a delta of 40 adds 0.5 on every
            // axis.
            float count = gesture.Delta / 80;
            // Growth is allowed only while scale is at most 2.5 and shrinking only while above 1,
            // so a single step can overshoot either bound.
            if (count > 0 && localScale <= 2.5)
            {
                UITrans.localScale += new Vector3(count, count, count);
                // The panel gets the same step and index so it can reposition the texture to
                // match.
                UICtrlEnlargeTexturePanel.Instance.ResetPositionTexture(count, index);
            }
            else if (count < 0 && localScale > 1)
            {
                UITrans.localScale += new Vector3(count, count, count);
                UICtrlEnlargeTexturePanel.Instance.ResetPositionTexture(count, index);
            }

            CheckPicSize();
        }

        private void CheckPicSize()
        {
            // At texture scale 1 or less, scroll dragging is restored and the scale is snapped
            // back to 1.
            if (_cachedView.texture.transform.localScale.x <= 1)
            {
                UITrans.GetComponent<UIDragDropItem>().enabled = false;
                UITrans.GetComponent<UIDragScrollView>().enabled = true;
                _cachedView.texture.transform.localScale = Vector3.one;
                _cachedView.texture.alpha = 1;
            }
        }
        /// <summary>
        /// 检查是否超出范围
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Does nothing until a pinch has set _index to include this item's name.
            if (!_isInit || string.IsNullOrEmpty(_index) || !_index.Contains(UITrans.name)) return;
            IsCanMove();
        }
        public void IsCanMove()
        {
            // An image under 1280 units tall after scaling is centered vertically at y = 0.
            if (_cachedView.texture.height * _cachedView.texture.transform.localScale.y < 1280f)
            {
                _cachedView.texture.transform.localPosition = new Vector3(_cachedView.texture.transform.localPosition.x, 0, 0);
            }
            else
            {
                // Vertical limit is half the scaled height minus 640; height 1332 at scale 2 gives
                // 692, so y stays within -692 to 692.
                float localImgWidth = _cachedView.texture.height * _cachedView.texture.transform.localScale.y / 2 - 640f;
                float txtPosx = _cachedView.texture.transform.localPosition.y;
                if (txtPosx > localImgWidth)
                {
                    _cachedView.texture.transform.localPosition = new Vector3(_cachedView.texture.transform.localPosition.x, localImgWidth, 0);
                }
                else if (txtPosx < -localImgWidth)
                {
                    _cachedView.texture.transform.localPosition = new Vector3(_cachedView.texture.transform.localPosition.x, -localImgWidth, 0);
                }
            }
        }

    }
}
