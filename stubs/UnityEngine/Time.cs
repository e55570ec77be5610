// Stand-in for Unity's UnityEngine.Time: frame time; every frame the host steps adds 1/30 s.
namespace UnityEngine
{
    public partial class Time
    {
        internal const float FrameDelta = 1f / 30f;

        internal static int s_FrameCount;
        internal static double s_Time;
        internal static double s_RealTime;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;

        public static float time { get { return (float)s_Time; } }
        public static float timeSinceLevelLoad { get { return (float)s_Time; } }
        public static float unscaledTime { get { return (float)s_RealTime; } }
        public static float realtimeSinceStartup { get { return (float)s_RealTime; } }
        public static float deltaTime { get { return FrameDelta * s_TimeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get { return FrameDelta; } }
        public static float fixedTime { get { return (float)s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        internal static void Advance()
        {
            s_FrameCount++;
            s_Time += (double)FrameDelta * s_TimeScale;
            s_RealTime += FrameDelta;
        }

        internal static void ResetClock()
        {
            s_FrameCount = 0;
            s_Time = 0;
            s_RealTime = 0;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            maximumDeltaTime = 0.3333333f;
        }
    }
}
