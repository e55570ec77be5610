// Stand-in for Unity's UnityEngine.Input, Touch and Event: no pointer or touch input; the Escape key is down for the one frame after the host presses back.
using System;

namespace UnityEngine
{
    public sealed partial class Input
    {
        internal static bool s_BackPending;
        internal static bool s_BackDown;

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
        }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && s_BackDown;
        }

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
