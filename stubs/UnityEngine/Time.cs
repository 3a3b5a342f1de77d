// Stand-in for the Unity engine: Time (the game clock, advanced only by Host.Run).
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaledTime, s_sinceLevelLoad, s_fixedTime;
        internal static float s_deltaTime = 0.02f, s_unscaledDeltaTime = 0.02f, s_timeScale = 1f, s_fixedDeltaTime = 0.02f;
        internal static int s_frameCount;

        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        /// <summary>
        /// Returns deltaTime unchanged in this stub, unlike Unity, which smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        /// <summary>
        /// Here this counts only the unscaled frame steps passed to Advance, unlike Unity, which
        /// reads the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)s_sinceLevelLoad; } }
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }
        public static float fixedDeltaTime { get { return s_fixedDeltaTime; } set { s_fixedDeltaTime = value; } }
        public static int frameCount { get { return s_frameCount; } }

        internal static void Clear()
        {
            s_time = s_unscaledTime = s_sinceLevelLoad = s_fixedTime = 0;
            s_deltaTime = s_unscaledDeltaTime = s_fixedDeltaTime = 0.02f;
            s_timeScale = 1f;
            s_frameCount = 0;
        }

        // Seconds as the double the float stands for (0.02f -> 0.02), so that sums of frames meet delays exactly.
        internal static double D(float f) { return Math.Round((double)f, 6); }

        internal static void Advance(float dt)
        {
            s_frameCount++;
            s_unscaledDeltaTime = dt;
            s_deltaTime = dt * s_timeScale;
            s_unscaledTime += D(dt);
            s_time += D(s_deltaTime);
            s_sinceLevelLoad += D(s_deltaTime);
        }
    }
}
