// Stands in for the Unity engine: UnityEngine.Debug (the log goes to the console).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        static readonly object sLock = new object();

        /// <summary>
        /// Fixed at true in this stub; Unity returns false in a release player.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (sLock)
            {
                switch (type)
                {
                    case LogType.Log: Console.Out.WriteLine(text); break;
                    case LogType.Warning: Console.Out.WriteLine("Warning: " + text); break;
                    default: Console.Out.WriteLine((type == LogType.Exception ? "Exception: " : "Error: ") + text); break;
                }
                Console.Out.Flush();
            }
            Application.RaiseLog(text, stack ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        /// <summary>
        /// The context object is ignored; Unity uses it to point at the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception, exception != null ? exception.StackTrace : null); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition)
        {
            if (!condition) Write(LogType.Assert, "Assertion failed", null);
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(LogType.Assert, message, null);
        }

        /// <summary>
        /// Does nothing here; Unity pauses the editor.
        /// </summary>
        public static void Break() { }
        /// <summary>
        /// Drawing calls do nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
