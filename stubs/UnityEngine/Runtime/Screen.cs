// Stand-in for UnityEngine.Screen and SleepTimeout: there is no screen; the sleep setting is kept.
namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
