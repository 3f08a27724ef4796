using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// The macros a plugin's format or command may hold (written &lt;%Name%&gt;), and their
    /// expansion for one event. The host's macro editor lists the public string fields here.
    /// </summary>
    public static class Macros
    {
        /// <summary>The event kind, by its localized name.</summary>
        public const string MacroEvent = "<%Event%>";
        /// <summary>The event date (yyyy-MM-dd).</summary>
        public const string MacroDate = "<%Date%>";
        /// <summary>The event time (HH:mm:ss).</summary>
        public const string MacroTime = "<%Time%>";
        /// <summary>The full path of the file.</summary>
        public const string MacroFullFile = "<%FullFile%>";
        /// <summary>The file name.</summary>
        public const string MacroFile = "<%File%>";
        /// <summary>The folder that holds the file.</summary>
        public const string MacroPath = "<%Path%>";
        /// <summary>The watched directory.</summary>
        public const string MacroDirectory = "<%Directory%>";
        /// <summary>The full path before a rename.</summary>
        public const string MacroOldFullFile = "<%OldFullFile%>";
        /// <summary>The file name before a rename.</summary>
        public const string MacroOldFile = "<%OldFile%>";
        /// <summary>The file size in bytes.</summary>
        public const string MacroSize = "<%Size%>";
        /// <summary>The user who made the change.</summary>
        public const string MacroUser = "<%User%>";
        /// <summary>The machine the change came from.</summary>
        public const string MacroMachine = "<%Machine%>";
        /// <summary>The IP address the change came from.</summary>
        public const string MacroIpAddress = "<%IpAddress%>";
        /// <summary>The process that made the change.</summary>
        public const string MacroProcess = "<%Process%>";
        /// <summary>The count the plugin passes (e.g. its number of events).</summary>
        public const string MacroCount = "<%Count%>";

        private static readonly Regex MacroPattern = new Regex("<%([^<>%]*)%>", RegexOptions.Compiled);

        /// <summary>
        /// Replaces each macro in the format with the event's value. Text that is no known macro
        /// stays as it is.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="eventDetail">The event.</param>
        /// <returns>The expanded text.</returns>
        public static string Expand(string format, MonitoringEventArgs eventDetail)
        {
            return Expand(format, eventDetail, 0);
        }

        /// <summary>
        /// Replaces each macro in the format with the event's value, and <see cref="MacroCount"/>
        /// with the count. Text that is no known macro stays as it is.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="eventDetail">The event.</param>
        /// <param name="count">The value of <see cref="MacroCount"/>.</param>
        /// <returns>The expanded text.</returns>
        public static string Expand(string format, MonitoringEventArgs eventDetail, int count)
        {
            if (String.IsNullOrEmpty(format))
            {
                return String.Empty;
            }

            return MacroPattern.Replace(format, match =>
            {
                Func<MonitoringEventArgs, int, string> value;
                string text = Values.TryGetValue(match.Value, out value) ? value(eventDetail, count) : null;
                return text ?? match.Value;
            });
        }

        /// <summary>
        /// Whether the text holds a macro that is not known, or a "&lt;%" that is never closed.
        /// </summary>
        /// <param name="text">The format or command.</param>
        /// <returns><c>true</c> when the text holds a bad macro.</returns>
        public static bool HasInvalidMacros(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return false;
            }

            foreach (Match match in MacroPattern.Matches(text))
            {
                if (!Values.ContainsKey(match.Value))
                {
                    return true;
                }
            }

            // What is left once the macros are taken out must hold no macro bracket.
            string rest = MacroPattern.Replace(text, String.Empty);
            return rest.Contains("<%") || rest.Contains("%>");
        }

        // Each known macro and its value for an event and count.
        private static readonly Dictionary<string, Func<MonitoringEventArgs, int, string>> Values =
            new Dictionary<string, Func<MonitoringEventArgs, int, string>>(StringComparer.OrdinalIgnoreCase)
            {
                { MacroEvent, (e, count) => e.EventType.GetDescription() },
                { MacroDate, (e, count) => e.EventTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) },
                { MacroTime, (e, count) => e.EventTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture) },
                { MacroFullFile, (e, count) => e.FullPath },
                { MacroFile, (e, count) => e.FileName },
                { MacroPath, (e, count) => GetFolder(e.FullPath) },
                { MacroDirectory, (e, count) => e.DirectoryPath },
                { MacroOldFullFile, (e, count) => e.OldFullPath },
                { MacroOldFile, (e, count) => e.OldFileName },
                { MacroSize, (e, count) => e.FileSize.ToString(CultureInfo.InvariantCulture) },
                { MacroUser, (e, count) => e.User == null ? String.Empty : e.User.UserName },
                { MacroMachine, (e, count) => e.User == null ? String.Empty : e.User.MachineName },
                { MacroIpAddress, (e, count) => e.User == null ? String.Empty : e.User.IpAddress },
                { MacroProcess, (e, count) => e.User == null ? String.Empty : e.User.ProcessName },
                { MacroCount, (e, count) => count.ToString(CultureInfo.InvariantCulture) }
            };

        private static string GetFolder(string fullPath)
        {
            try
            {
                return Path.GetDirectoryName(fullPath) ?? String.Empty;
            }
            catch (ArgumentException)
            {
                return String.Empty;
            }
        }
    }
}
