// Stand-in for UnityEngine's Debug: each log call writes one line to standard error, unless
// Debug.unityLogger.logEnabled is false.
using System;

namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception);
        }

        private static void Write(string prefix, object message)
        {
            if (unityLogger.logEnabled)
            {
                // Unlike Unity, which follows each message with a stack trace in its log, only the
                // prefixed message is written.
                Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
            }
        }
    }
}
