using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SyroNor.Core.Logging
{
    /// <summary>Severity of a log entry; entries below <see cref="Log.Level"/> are dropped.</summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error
    }

    /// <summary>
    /// The activity log: every part writes through these static methods (or the same ones on
    /// <see cref="Instance"/>) to AppSettings/logging/activity.log beside the program.
    /// </summary>
    public sealed class Log
    {
        static readonly object SyncRoot = new object();
        static readonly Log instance = new Log();
        static string file;

        Log()
        {
        }

        /// <summary>The shared logger, for callers that hold an instance.</summary>
        public static Log Instance
        {
            get { return instance; }
        }

        /// <summary>The lowest level written.</summary>
        public static LogLevel Level { get; set; } = LogLevel.Debug;

        /// <summary>The activity log file (PathHelper.ActivityLog).</summary>
        public static string FilePath
        {
            get
            {
                if (file == null)
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    string baseDirectory = entry != null ? Path.GetDirectoryName(entry.Location) : AppDomain.CurrentDomain.BaseDirectory;
                    file = Path.Combine(baseDirectory, "AppSettings", "logging", "activity.log");
                }

                return file;
            }
            set
            {
                file = value;
            }
        }

        public static void Error(Exception exception, string message, params object[] args) { Write(LogLevel.Error, exception, message, args); }
        public static void Error(string message, params object[] args) { Write(LogLevel.Error, null, message, args); }
        public static void Warn(Exception exception, string message, params object[] args) { Write(LogLevel.Warn, exception, message, args); }
        public static void Warn(string message, params object[] args) { Write(LogLevel.Warn, null, message, args); }
        public static void Info(string message, params object[] args) { Write(LogLevel.Info, null, message, args); }
        public static void Debug(string message, params object[] args) { Write(LogLevel.Debug, null, message, args); }
        public static void Trace(string message, params object[] args) { Write(LogLevel.Trace, null, message, args); }

        public static void Trace(Func<string> message)
        {
            if (Level <= LogLevel.Trace)
            {
                Write(LogLevel.Trace, null, message(), null);
            }
        }

        public static void DebugFormat(string format, params object[] args) { Write(LogLevel.Debug, null, format, args); }
        public static void InfoFormat(string format, params object[] args) { Write(LogLevel.Info, null, format, args); }
        public static void WarnFormat(string format, params object[] args) { Write(LogLevel.Warn, null, format, args); }

        static void Write(LogLevel level, Exception exception, string message, object[] args)
        {
            if (level < Level)
            {
                return;
            }

            string text = message ?? string.Empty;
            if (args != null && args.Length > 0)
            {
                try
                {
                    text = string.Format(CultureInfo.InvariantCulture, text, args);
                }
                catch (FormatException)
                {
                    text = text + " " + string.Join(", ", args);
                }
            }

            if (exception != null)
            {
                text = text + Environment.NewLine + exception;
            }

            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} {2}", DateTime.Now, level.ToString().ToUpperInvariant(), text);
            lock (SyncRoot)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.AppendAllText(FilePath, line + Environment.NewLine);
                }
                catch (IOException)
                {
                    System.Diagnostics.Trace.WriteLine(line);
                }
                catch (UnauthorizedAccessException)
                {
                    System.Diagnostics.Trace.WriteLine(line);
                }
            }
        }
    }
}
