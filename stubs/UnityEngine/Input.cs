// Stand-in for Unity's UnityEngine.Input, Touch and Event: one finger the host puts down and lifts (also the mouse position); the Escape key is down for the one frame after the host presses back.
using System;

namespace UnityEngine
{
    public sealed partial class Input
    {
        internal static bool s_BackPending;
        internal static bool s_BackDown;
        internal static bool s_Touching;
        internal static Touch s_Touch;

        internal static void BeginFrame()
        {
            s_BackDown = s_BackPending;
            s_BackPending = false;
        }

        internal static void EndFrame()
        {
            s_BackDown = false;
        }

        internal static void ResetState()
        {
            s_BackPending = false;
            s_BackDown = false;
            s_Touching = false;
        }

        public static Vector3 mousePosition { get { return s_Touching ? (Vector3)s_Touch.position : Vector3.zero; } }
        /// <summary>
        /// Always zero here, while Unity reads the device accelerometer.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static int touchCount { get { return s_Touching ? 1 : 0; } }
        public static Touch[] touches { get { return s_Touching ? new[] { s_Touch } : new Touch[0]; } }

        public static Touch GetTouch(int index)
        {
            if (index < touchCount)
                return s_Touch;
            throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && s_BackDown;
        }

        /// <summary>
        /// Always false here, even while a touch begins, while Unity by default reports button 0
        /// from the first touch.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }
    }

    public partial struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed partial class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }
}
