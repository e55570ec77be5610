// Stand-in for ShareSDK for Unity: keeps the share sheet the app opens.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public class ShareSDK : MonoBehaviour
    {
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
        }
    }
}
