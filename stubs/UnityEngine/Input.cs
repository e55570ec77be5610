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
            compositionCursorPos = Vector2.zero;
            imeCompositionMode = IMECompositionMode.Auto;
            multiTouchEnabled = true;
        }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool touchSupported { get { return true; } }
        public static bool mousePresent { get { return false; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool anyKey { get { return s_BackDown; } }
        public static bool anyKeyDown { get { return s_BackDown; } }
        public static string inputString { get { return string.Empty; } }
        public static string compositionString { get { return string.Empty; } }
        public static Vector2 compositionCursorPos { get; set; }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && s_BackDown;
        }

        public static bool GetKeyDown(string name)
        {
            return name == "escape" && s_BackDown;
        }

        public static bool GetKey(KeyCode key)
        {
            return key == KeyCode.Escape && s_BackDown;
        }

        public static bool GetKey(string name)
        {
            return name == "escape" && s_BackDown;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(string name)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return false;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return false;
        }

        public static bool GetButtonUp(string buttonName)
        {
            return false;
        }
    }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
    }

    public sealed partial class Event
    {
        public static Event current { get; set; }

        public Event()
        {
        }

        public Event(Event other)
        {
            if (other != null)
            {
                type = other.type;
                mousePosition = other.mousePosition;
                delta = other.delta;
                button = other.button;
                keyCode = other.keyCode;
                character = other.character;
                clickCount = other.clickCount;
            }
        }

        public EventType type { get; set; }
        public EventType rawType { get { return type; } }
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public int button { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public int clickCount { get; set; }
        public string commandName { get; set; }
        public bool shift { get; set; }
        public bool control { get; set; }
        public bool alt { get; set; }
        public bool command { get; set; }

        public bool isKey
        {
            get { return type == EventType.KeyDown || type == EventType.KeyUp; }
        }

        public bool isMouse
        {
            get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; }
        }

        public void Use()
        {
            type = EventType.Used;
        }
    }
}
