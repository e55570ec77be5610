// Stand-in for Unity's UnityEngine.Time: frame time; every frame the host steps adds 1/30 s.
namespace UnityEngine
{
    public partial class Time
    {
        internal const float FrameDelta = 1f / 30f;

        internal static double s_Time;
        internal static double s_RealTime;
        static float s_FixedDeltaTime = 0.02f;

        public static float time { get { return (float)s_Time; } }
        /// <summary>
        /// Advances only by FrameDelta per stepped frame here, unlike Unity, which follows the real
        /// clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_RealTime; } }
        public static float deltaTime { get { return FrameDelta; } }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        internal static void Advance()
        {
            s_Time += FrameDelta;
            s_RealTime += FrameDelta;
        }

        internal static void ResetClock()
        {
            s_Time = 0;
            s_RealTime = 0;
            s_FixedDeltaTime = 0.02f;
        }
    }
}
