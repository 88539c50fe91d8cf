// Stand-in for UnityEngine.Debug: each message is printed as one line on stdout ("log: ", "error: ").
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

        public static void LogError(object message)
        {
            Write("error", message);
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
