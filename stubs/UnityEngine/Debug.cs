// Stand-in for UnityEngine.Debug: each message is printed as one line on stdout ("log: ", "warning: ", "error: ").
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message)
        {
            Write("log", message);
        }

        public static void Log(object message, Object context)
        {
            Write("log", message);
        }

        public static void LogWarning(object message)
        {
            Write("warning", message);
        }

        public static void LogError(object message)
        {
            Write("error", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("error", message);
        }

        public static void LogException(Exception exception)
        {
            Write("error", exception.GetType().Name + ": " + exception.Message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("log", string.Format(format, args));
        }

        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // One line each: a message holding line breaks is joined with " | ".
            text = text.Replace("\r\n", "\n").Replace("\n", " | ");
            Console.Out.WriteLine(kind + ": " + text);
        }
    }
}
