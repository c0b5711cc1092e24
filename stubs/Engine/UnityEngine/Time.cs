// Stand-in for UnityEngine.Time: game time advanced by the frame loop.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float m_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; private set; }

        public static float fixedDeltaTime
        {
            get { return EngineLoop.FixedDeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        public static float timeScale
        {
            get { return m_TimeScale; }
            set { m_TimeScale = value; }
        }

        internal static void BeginFrame(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            // Unlike Unity, deltaTime is not capped by a maximum delta time here.
            deltaTime = delta * m_TimeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            fixedTime = 0f;
            frameCount = 0;
            m_TimeScale = 1f;
        }
    }
}
