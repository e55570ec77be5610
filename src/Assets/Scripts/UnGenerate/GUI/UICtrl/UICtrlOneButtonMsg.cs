/*
 * Shows a notice dialog with a single button, taking its title and message from UITipsManager each
 * time it opens. Open copies the message into both the plain label and the scrolling label, then
 * picks a layout based on how tall the plain label renders. Long messages get a fixed-size layout
 * with the scrolling panel. Short ones get a background and button position computed from the
 * label height. The button closes the dialog through GUIFrontUIManager.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlOneButtonMsg : UICtrlViewRelateBase<UIViewOneButtonMsg>
    {
        public UICtrlOneButtonMsg()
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
            // Gives the view a reference back to this controller before the dialog is first
            // opened.
            _cachedView.uictrl = this;
            SetAnimInfoMsgDialog();
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Both labels get the same text because the layout step below decides which of them is
            // visible.
            _cachedView.TipsLabel.text = UITipsManager.Instance.OneButtonMsg;
            _cachedView.TipsMoreLabel.text = UITipsManager.Instance.OneButtonMsg;
            _cachedView.title.text = UITipsManager.Instance.NoticeTitleMsg;
            // Short-message example: a label height of 200 gives a background height of 480, the
            // label at (-310, 120, 0) and the button at y = -(480/2 - 50) = -190.
            if (_cachedView.TipsLabel.height > 600)
            {
                _cachedView.TipsLabel.gameObject.SetActive(false);
                _cachedView.TipsMovePanel.SetActive(true);
                _cachedView.TipsSprite.height = 880;
                _cachedView.TipsLabel.cachedTransform.localPosition = new Vector3(-310, 320, 0);
                _cachedView.ButtonTrans.localPosition = new Vector3(0, -390, 0);
            }
            else
            {
                _cachedView.TipsLabel.gameObject.SetActive(true);
                _cachedView.TipsMovePanel.SetActive(false);
                _cachedView.TipsSprite.height = (_cachedView.TipsLabel.height + 280);
                _cachedView.TipsLabel.cachedTransform.localPosition = (_cachedView.TipsLabel.height / 2 + 20) * Vector3.up + new Vector3(-310, 0, 0);
                _cachedView.ButtonTrans.localPosition = (-(_cachedView.TipsSprite.height / 2 - 50)) * Vector3.up;
            }
            return true;
        }

        public void OnCancelClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlOneButtonMsg>(false);
        }
    }
}
