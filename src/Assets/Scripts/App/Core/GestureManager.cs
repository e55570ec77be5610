/*
 * Adds long-press, pinch and tap recognizers to its own GameObject with itself as the message
 * target. It rebroadcasts each gesture through Messenger under a fixed string name.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 手势: 启动对象上的长按、缩放、点击识别器把手势发到这里,
    /// 再用Messenger广播给打开的界面(LongPressEvent、PinchEvent、TapPressEvent)
    /// </summary>
    public class GestureManager : MonoBehaviour
    {
        private void Awake()
        {
            gameObject.AddComponent<LongPressRecognizer>().EventMessageTarget = gameObject;
            gameObject.AddComponent<PinchRecognizer>().EventMessageTarget = gameObject;
            gameObject.AddComponent<TapRecognizer>().EventMessageTarget = gameObject;
        }

        /// <summary>
        /// These handlers are private and have no caller in this class; the event strings they use
        /// are the keys listeners have to match.
        /// </summary>
        private void OnLongPress(LongPressGesture gesture)
        {
            Messenger<LongPressGesture>.Broadcast("LongPressEvent", gesture);
        }

        private void OnPinch(PinchGesture gesture)
        {
            Messenger<PinchGesture>.Broadcast("PinchEvent", gesture);
        }

        private void OnTap(TapGesture gesture)
        {
            Messenger<TapGesture>.Broadcast("TapPressEvent", gesture);
        }
    }
}
