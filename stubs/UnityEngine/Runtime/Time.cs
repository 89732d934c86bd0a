// Stand-in for UnityEngine.Time: game time advanced by the host in frames of 0.02 s, never the wall clock.
// deltaTime = 0.02 × timeScale (fixedDeltaTime inside FixedUpdate); time is scaled, realtimeSinceStartup is not.
namespace UnityEngine
{
    public static class Time
    {
        internal const double Step = 0.02;
        internal const double Epsilon = 1e-6;

        internal static double scaled;
        internal static double unscaled;
        internal static bool inFixedStep;
        private static float scale = 1f;

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : (float)(Step * scale); }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        public static float time
        {
            get { return (float)scaled; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)unscaled; }
        }

        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            scaled = 0;
            unscaled = 0;
            inFixedStep = false;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
