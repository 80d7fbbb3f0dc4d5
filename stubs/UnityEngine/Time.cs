// Part of the plain stand-in for the Unity engine: Time, simulated by Engine.Step (1/60 s of real time a frame).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;

        internal static double sTime;
        internal static double sRealtime;
        internal static float sDeltaTime = FrameSeconds;
        private static float sTimeScale = 1f;

        /// <summary>The frame's real length times timeScale.</summary>
        public static float deltaTime { get { return sDeltaTime; } }

        /// <summary>The sum of deltaTime so far, this frame's included.</summary>
        public static float time { get { return (float)sTime; } }

        /// <summary>The sum of the frames' real lengths, whatever the timeScale.</summary>
        public static float realtimeSinceStartup { get { return (float)sRealtime; } }

        /// <summary>Read at the start of each frame; 0 stops scaled time.</summary>
        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = value; }
        }

        internal static void Reset()
        {
            sTime = 0;
            sRealtime = 0;
            sTimeScale = 1f;
            sDeltaTime = FrameSeconds;
        }

        internal static void Advance()
        {
            sRealtime += FrameSeconds;
            sDeltaTime = FrameSeconds * sTimeScale;
            sTime += sDeltaTime;
        }
    }
}
