// Stand-in for UnityEngine.Time: simulated clocks advanced by Engine.Frame (deterministic, no wall clock).
namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        static float m_deltaTime, m_time;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333333f;
        public static float time { get { return inFixedStep ? fixedTime : m_time; } internal set { m_time = value; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_deltaTime; } internal set { m_deltaTime = value; } }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get { return m_time - levelLoadTime; } }
        internal static float levelLoadTime;
        public static int frameCount { get; internal set; }

        internal static void ResetState()
        {
            inFixedStep = false; m_deltaTime = m_time = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
            fixedTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = levelLoadTime = 0; frameCount = 0;
        }
    }
}
