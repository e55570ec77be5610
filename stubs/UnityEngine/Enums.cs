// Stand-in for Unity's UnityEngine enums used by the app and NGUI (key codes, message options, texture formats...).
namespace UnityEngine
{
    /// <summary>
    /// Each enum here has only a few of Unity's members, but those it has keep Unity's numeric
    /// values.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum TouchPhase
    {
        Began = 0
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseDrag = 3
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
