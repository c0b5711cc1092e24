// Stand-in for UnityEngine.Debug: log lines with a level prefix, written to the loop's log output
// and handed to the registered log callbacks.
using System;
using System.IO;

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
        public static void Log(object message)
        {
            // Callbacks get an empty stack trace for Log and LogWarning in this stub, while Unity
            // by default passes the calling script's stack trace.
            Write(LogType.Log, message == null ? "Null" : message.ToString(), string.Empty);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message == null ? "Null" : message.ToString(), string.Empty);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message == null ? "Null" : message.ToString(), Environment.StackTrace);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        static void Write(LogType type, string message, string stackTrace)
        {
            TextWriter w = EngineLoop.LogOutput;
            lock (w)
            {
                w.WriteLine("[" + type + "] " + message);
                if (type == LogType.Exception)
                {
                    w.WriteLine(stackTrace);
                }
            }
            Application.RaiseLog(message, stackTrace, type);
        }
    }
}
