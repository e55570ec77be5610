/*
 * Controls a loading cover with two modes that share _closeTime. Open shows the loading text,
 * which is the message passed in or the default. ShowNetWorkTip swaps to a network notice and sets
 * a deadline in real time. Update spins the loading icon while the cover is open and closes the UI
 * once a set deadline has passed. Loading mode clears the deadline, so in that mode the cover
 * stays until it is closed from outside. Every successful Close calls GUIManager's
 * JiaZaiCloseState callback when one is set.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 加载中提示: 等待服务器返回时盖在界面上,返回后由数据处理关闭;
    /// 网络不可用时改为显示网络提示,稍后自动关闭
    /// </summary>
    [UICtrlBase]
    public class UICtrlJiaZaiTips : UICtrlViewRelateBase<UIViewJiaZaiTips>
    {
        private const string DefaultLoadingText = "加载中...";

        /// <summary>
        /// 网络提示显示的时间(秒)
        /// </summary>
        private const float NetWorkTipTime = 2f;

        /// <summary>
        /// 加载图标每秒转的角度
        /// </summary>
        private const float RotateSpeed = 360f;

        /// <summary>
        /// -1 means no automatic close; any positive value is a Time.realtimeSinceStartup deadline.
        /// </summary>
        private float _closeTime = -1f;

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // A value that is not a string gives null here, so the default text is shown.
            ShowLoading(value as string);
            return true;
        }

        public override bool Close(bool ignoreAnim = false)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            if (GUIManager.Instance.JiaZaiCloseState != null)
            {
                GUIManager.Instance.JiaZaiCloseState();
            }
            return true;
        }

        /// <summary>
        /// 显示加载中,msg为空时显示默认文字
        /// </summary>
        public void ShowLoading(string msg)
        {
            // Clears any pending deadline, so a network notice followed by ShowLoading no longer
            // closes by itself.
            _closeTime = -1f;
            _cachedView.loading.text = string.IsNullOrEmpty(msg) ? DefaultLoadingText : msg;
            _cachedView.jiazaiBg.gameObject.SetActive(true);
            _cachedView.NetWorkTip.gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示网络不可用,NetWorkTipTime秒后关闭
        /// </summary>
        public void ShowNetWorkTip()
        {
            // For example, called at 10.0 s, the first Update at or after 12.0 s closes the UI;
            // realtimeSinceStartup is not affected by timeScale.
            _closeTime = Time.realtimeSinceStartup + NetWorkTipTime;
            _cachedView.jiazaiBg.gameObject.SetActive(false);
            _cachedView.NetWorkTip.gameObject.SetActive(true);
        }

        public override void Update()
        {
            base.Update();
            // base.Update always runs; the spin and the timer run only after Init and while the UI
            // is open.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            Transform rotate = _cachedView.Rotate.cachedTransform;
            Vector3 angles = rotate.localEulerAngles;
            // At 360 degrees per second this is one full turn per second, and it uses scaled
            // deltaTime, unlike the close timer.
            angles.z -= RotateSpeed * Time.deltaTime;
            rotate.localEulerAngles = angles;

            // The > 0 test skips the -1 sentinel set in loading mode.
            if (_closeTime > 0 && Time.realtimeSinceStartup >= _closeTime)
            {
                GUIFrontUIManager.Instance.CloseUI(this, false);
            }
        }
    }
}
