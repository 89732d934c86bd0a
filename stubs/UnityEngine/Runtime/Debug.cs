// Stand-in for UnityEngine.Debug: each log call prints one line to standard output ("Warning: " and "Error: "
// before warnings and errors) and hands it to Host.LogWritten. DrawLine draws nothing; isDebugBuild is false.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object gate = new object();

        /// <summary>
        /// Fixed at false, unlike Unity, where it is true in the Editor and in development builds,
        /// so code guarded by it never runs here.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            Write(Text(message));
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Write("Error: " + Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error: " + string.Format(format, args));
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        internal static void Write(string line)
        {
            lock (gate)
            {
                Console.WriteLine(line);
            }
        }
    }
}
