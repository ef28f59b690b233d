// Stand-in for Unity's Time: the stand-in's clocks, advanced by Engine.Step (realtimeSinceStartup is the unscaled
// simulated clock, not the wall clock).
namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static float timeScale { get; set; } = 1f;

        internal static void Reset() { deltaTime = 0; fixedDeltaTime = 0.02f; timeScale = 1f; }
    }
}
