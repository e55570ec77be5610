/*
 * Full-screen picture viewer that shows one entry of UIPicPreviewManager's picture list and lets
 * the user pinch-zoom it. Open registers the pinch and tap listeners and loads the picture at
 * _picIndex. Close removes those listeners and clears the texture and path label. While the viewer
 * is open, Update clamps the texture position every frame against its scaled size. A tap on the
 * object named "bg" clears the preview list, but only while the save tips are hidden.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlPicPreview : UICtrlViewRelateBase<UIViewPicPreview>
    {
        private bool _isShowPic = false;
        public bool IsShowPic
        {
            get { return _isShowPic; }
        }
        private static UICtrlPicPreview _instance = null;
        public static UICtrlPicPreview Instance
        {
            get
            {
                // Looks the controller up from GUIManager on first access and caches it; a null
                // result is looked up again on the next access.
                _instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlPicPreview>() : _instance;
                return _instance;
            }
        }
        private int _picIndex;
        private FingerGestures finger;
        public UICtrlPicPreview()
        {
        }

        public override void Awake()
        {
            base.Awake();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            SetAnimInfoMsgDialog();
            return true;
        }
        public override void Update()
        {
            base.Update();
            // Position clamping runs only after Init and while open, so a closed viewer does not
            // keep moving the texture.
            if (_isInit && _isOpen)
            {
                IsCanMove();
            }
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // These registrations are undone in Close with the same event names and handlers, so
            // each open adds exactly one listener of each kind.
            this.AddListener<PinchGesture>("PinchEvent", PinchEvent);
            this.AddListener<TapGesture>("TapPressEvent", TapPressEvent);
            this.UpdatePic();
            _isShowPic = true;
            _cachedView.Texture.gameObject.SetActive(false);
            _cachedView.Texture.gameObject.SetActive(true);
            _cachedView.saveTips.SetActive(false);
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            this.RemoveListener<PinchGesture>("PinchEvent", PinchEvent);
            this.RemoveListener<TapGesture>("TapPressEvent", TapPressEvent);
            _isShowPic = false;
            _cachedView.Texture.mainTexture = null;
            _cachedView.imagesPath.text = " ";
            return true;
        }

        public void UpdatePic()
        {
            string[] pics = UIPicPreviewManager.Instance.Pics;
            // An index past the end of the list loads nothing and leaves the texture as it is.
            if (_picIndex < pics.Length)
            {
                ResourceManager.Instance.RetrieveUIMaterial(pics[_picIndex], _cachedView.Texture, CompleteLoad, null, true);
                _cachedView.Texture.alpha = 1;
            }
        }

        private void CompleteLoad()
        {
            // Sizes the loaded texture in two steps. MakePixelPerfect first gives it the picture's
            // native size with the aspect ratio free. With BasedOnWidth set, forcing the width to
            // 666 then scales the height to match: a 1000x2000 picture becomes 666x1332.
            _cachedView.Texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            _cachedView.Texture.MakePixelPerfect();
            _cachedView.Texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            _cachedView.Texture.MakePixelPerfect();
            _cachedView.Texture.width = 666;
            _cachedView.Texture.alpha = 1f;
        }

        public void OnCancelClickHandler()
        {
            _cachedView.saveTips.SetActive(false);
            UIPicPreviewManager.Instance.ClearPicsPreview();
        }
        private void PinchEvent(PinchGesture gesture)
        {
            float ratio = _cachedView.Texture.transform.localScale.x;
            // Each pinch step changes the scale by Delta/80 on every axis; for example, a delta of
            // 40 adds 0.5. Growing is allowed while the scale is at most 2.5, so one step can
            // overshoot it (2.4 becomes 2.9). Shrinking is allowed only above 1, and CheckPicSize
            // snaps anything below 1 back to 1.
            float _i = gesture.Delta / 80.0f;
            if (_i > 0 && ratio <= 2.5)
            {
                _cachedView.Texture.transform.localScale = _cachedView.Texture.transform.localScale + new Vector3(_i, _i, _i);
            }
            else if (_i < 0 && ratio > 1)
            {
                _cachedView.Texture.transform.localScale = _cachedView.Texture.transform.localScale + new Vector3(_i, _i, _i);
            }
            CheckPicSize();
        }

        private void CheckPicSize()
        {
            if (_cachedView.Texture.transform.localScale.x < 1)
            {
                _cachedView.Texture.transform.localScale = Vector3.one;
            }
        }

        public void IsCanMove()
        {
            // If the scaled height is under 1280, the picture is centred vertically. Otherwise y
            // is kept within half the excess. For example, height 1332 at scale 1.5 gives 1998/2 -
            // 640 = 359, so y stays within ±359.
            if (_cachedView.Texture.height * _cachedView.Texture.transform.localScale.y < 1280)
            {
                _cachedView.Texture.transform.localPosition = new Vector3(_cachedView.Texture.transform.localPosition.x, 0, 0);
            }
            else
            {
                float localLimitMax = _cachedView.Texture.height * _cachedView.Texture.transform.localScale.y / 2 - 640;
                float localY = _cachedView.Texture.transform.localPosition.y;
                if (localY > localLimitMax)
                {
                    _cachedView.Texture.transform.localPosition = new Vector3(_cachedView.Texture.transform.localPosition.x, localLimitMax, 0);
                }
                else if (localY < -localLimitMax)
                {
                    _cachedView.Texture.transform.localPosition = new Vector3(_cachedView.Texture.transform.localPosition.x, -localLimitMax, 0);
                }
            }

            // The horizontal limit uses a fixed width of 720 rather than the texture width. At
            // scale 1 the limit is 0, so x is pinned to 0; at scale 2 x may range over ±360.
            float localLimitMaxX = 720 * _cachedView.Texture.transform.localScale.x / 2 - 360;
            float localX = _cachedView.Texture.transform.localPosition.x;
            if (localX > localLimitMaxX)
            {
                _cachedView.Texture.transform.localPosition = new Vector3(localLimitMaxX, _cachedView.Texture.transform.localPosition.y, 0);
            }
            else if (localX < -localLimitMaxX)
            {
                _cachedView.Texture.transform.localPosition = new Vector3(-localLimitMaxX, _cachedView.Texture.transform.localPosition.y, 0);
            }
        }
        private void TapPressEvent(TapGesture gesture)
        {
            // Only a tap whose last UICamera hit is the object named "bg" dismisses the preview,
            // and only while the save tips are hidden.
            GameObject obj = UICamera.lastHit.collider.gameObject;
            if (_isInit && _isOpen && obj.name == "bg" && !_cachedView.saveTips.activeSelf)
            {
                this.OnCancelClickHandler();
            }
        }
    }
}
