// Stand-in for UnityEngine.Debug: lines go to the console ("[W] " warnings, "[E] " errors); drawing does nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Console.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Log("[W] " + Text(message)); }
        public static void LogError(object message) { Log("[E] " + Text(message)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Log("[E] " + exception); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }
}
