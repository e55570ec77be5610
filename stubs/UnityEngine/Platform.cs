// Stand-in for Unity's UnityEngine.Application, Screen and SystemInfo: an Android phone of 720 x 1280, settings from the environment.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed partial class Application
    {
        internal static string s_LastOpenedURL;

        /// <summary>
        /// Fixed here, while Unity reports the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("E_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only records the URL and logs it, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            s_LastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public sealed partial class Screen
    {
        internal static ScreenOrientation s_Orientation = ScreenOrientation.Portrait;

        /// <summary>
        /// Width and height are fixed and do not swap when orientation is set to LandscapeLeft,
        /// while Unity swaps them as the screen turns.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }

        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set { s_Orientation = value; }
        }
    }

    public sealed partial class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("E_DEVICE_ID");
                return string.IsNullOrEmpty(id) ? "4b1d5e7a9c3f42e8a6d0b2c4e6f80a1c" : id;
            }
        }
    }

    public sealed partial class Debug
    {
        static void Write(LogType type, string message)
        {
            string prefix = type == LogType.Log ? string.Empty : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.Error.WriteLine(prefix + message);
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Write(LogType.Log, Text(message)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message)); }
        public static void LogError(object message) { Write(LogType.Error, Text(message)); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception == null ? "Null" : exception.ToString());
        }
    }
}
