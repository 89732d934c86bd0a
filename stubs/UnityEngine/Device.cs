// Stand-in for UnityEngine.AndroidJavaClass and UnityEngine.Handheld: no Android runtime; static calls are recorded so
// that a host or test can see them (host reset clears them); a vibration does nothing.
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
        public static void Vibrate()
        {
        }
    }
}
