// Stand-in for ShareSDK for Unity: keeps the share sheet the app opens; the result handler runs when the host reports how the share ended.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public class ShareSDK : MonoBehaviour
    {
        private static ShareResultEvent _pendingHandler;

        // The object named for native callbacks, whether the SDK was opened, and the share sheet last shown (platform and content).
        public static string callbackObjectName { get; private set; }

        public static bool isOpen { get; private set; }

        public static PlatformType shownPlatform { get; private set; }

        public static Hashtable shownContent { get; private set; }

        public static void setCallbackObjectName(string objectName)
        {
            callbackObjectName = objectName;
        }

        public static void open()
        {
            isOpen = true;
        }

        public static void showShareView(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            shownPlatform = type;
            shownContent = content;
            _pendingHandler = resultHandler;
        }

        // The native side's answer for the share sheet last shown: closes it and passes the result to its handler.
        public static void FinishShare(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error)
        {
            ShareResultEvent handler = _pendingHandler;
            _pendingHandler = null;
            shownContent = null;
            if (handler != null)
            {
                handler(state, type, shareInfo, error, true);
            }
        }
    }
}
