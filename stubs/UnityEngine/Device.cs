// Stand-in for UnityEngine.AndroidJavaClass and UnityEngine.Handheld: no Android runtime; static calls are recorded and
// vibrations counted so that a host or test can see them. Host reset clears both.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        private static readonly List<string> calls = new List<string>();

        static AndroidJavaClass()
        {
            Host.ResetHooks += () => calls.Clear();
        }

        public AndroidJavaClass(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        // Each CallStatic as "ClassName.method(arg1, arg2)".
        public static IReadOnlyList<string> Calls => calls;

        public void CallStatic(string methodName, params object[] args)
        {
            calls.Add(ClassName + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        public void Dispose()
        {
        }
    }

    public static class Handheld
    {
        static Handheld()
        {
            Host.ResetHooks += () => VibrateCount = 0;
        }

        public static int VibrateCount { get; private set; }

        public static void Vibrate()
        {
            VibrateCount++;
        }
    }
}
