using System;

namespace SyroNor.Core.Logging
{
    // Instance forms of the static methods, for callers that go through Log.Instance.
    public static class LogInstanceExtensions
    {
        public static void Error(this Log log, Exception exception, string message, params object[] args) { Log.Error(exception, message, args); }
        public static void Error(this Log log, string message, params object[] args) { Log.Error(message, args); }
        public static void Warn(this Log log, Exception exception, string message, params object[] args) { Log.Warn(exception, message, args); }
        public static void Warn(this Log log, string message, params object[] args) { Log.Warn(message, args); }
        public static void Info(this Log log, string message, params object[] args) { Log.Info(message, args); }
        public static void Debug(this Log log, string message, params object[] args) { Log.Debug(message, args); }
    }
}
