// Stand-in for UnityEngine.Debug and LogType: logs go to standard error, keeping standard output for the host's screen (the Unity engine is not available here).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        static void Write(string kind, object message) => Console.Error.WriteLine("[Unity " + kind + "] " + message);

        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
    }
}
