// Stands in for the Unity engine: UnityEngine.Time (advanced by the frame loop).
namespace UnityEngine
{
    public static class Time
    {
        static float sTimeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// smoothDeltaTime is deltaTime unsmoothed, and fixedTime equals time, while Unity keeps
        /// separate smoothed and fixed-step values.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        internal static float levelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return time; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; internal set; }
        public static int renderedFrameCount { get { return frameCount; } }
        public static int captureFramerate { get; set; }

        // The player's clock: unscaled time since start, advanced frame by frame.
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = value < 0f ? 0f : value; }
        }
    }
}
