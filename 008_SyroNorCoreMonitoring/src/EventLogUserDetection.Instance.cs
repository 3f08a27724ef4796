// The rest of EventLogUserDetection, which EventLogUserDetection.cs and EventLogUserDetection.FindUser.cs call: the shared
// instance, the folders registered by monitors, the audit records read from the Security event log
// and the small classes the lookups use. Event-log detection needs Windows (event log with object
// access auditing, WMI); elsewhere it reports "not supported" and finds no user.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;

using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;

using Timer = System.Timers.Timer;

namespace SyroNor.Core.Monitoring
{
    public sealed partial class EventLogUserDetection : IDisposable
    {
        private const string SecurityLogName = "Security";

        private static readonly object InstanceLock = new object();
        private static EventLogUserDetection instance;

        private readonly object syncRoot = new object();
        private readonly object restartLock = new object();
        private readonly CancellationTokenSource cancellationSource = new CancellationTokenSource();
        private readonly CancellationToken cancellationToken;
        private readonly List<EventRecord> events = new List<EventRecord>();
        private readonly SemaphoreSlim eventsSemaphore = new SemaphoreSlim(1, 1);
        private readonly Dictionary<string, EventRecord> lastEventsByPath = new Dictionary<string, EventRecord>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, MonitoringEventTypes> pathEventTypes = new Dictionary<string, MonitoringEventTypes>(StringComparer.OrdinalIgnoreCase);
        private readonly EventWaitHandle waitHandle = new AutoResetEvent(false);
        private readonly Timer pollTimer;

        private ManagementEventWatcher eventWatcher;
        private ManagementScope managementScope;
        private string logPath;
        private string sourceName;
        private string currentUserPath;
        private bool isInitialized;
        private bool isRunning;
        private bool isRefreshPending;
        private int failureCount;
        private DateTime lastDetectionTime;
        private DateTime lastRestartTime;
        private bool disposed;

        private EventLogUserDetection()
        {
            cancellationToken = cancellationSource.Token;
            pollTimer = new Timer(5000) { AutoReset = false };
            pollTimer.Elapsed += (s, e) =>
            {
                lock (syncRoot)
                {
                    ReadEventsSince(lastDetectionTime);
                }
            };
        }

        /// <summary>
        /// The detector shared by every monitor.
        /// </summary>
        public static EventLogUserDetection Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    if (instance == null)
                    {
                        instance = new EventLogUserDetection();
                    }

                    return instance;
                }
            }
        }

        /// <summary>
        /// Ends the shared detector (on program exit).
        /// </summary>
        public static void Shutdown()
        {
            lock (InstanceLock)
            {
                if (instance != null)
                {
                    instance.Dispose();
                    instance = null;
                }
            }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            cancellationSource.Cancel();
            pollTimer.Dispose();
            if (eventWatcher != null)
            {
                try
                {
                    eventWatcher.Stop();
                    eventWatcher.Dispose();
                }
                catch (Exception ex) when (ex is ManagementException || ex is COMException || ex is NotImplementedException)
                {
                }

                eventWatcher = null;
            }

            waitHandle.Dispose();
        }

        /// <summary>
        /// Registers a monitor's folder for user detection.
        /// </summary>
        /// <returns>True when detection runs for it.</returns>
        internal bool AddFile(Guid monitorId, string name, string path, MonitoringEventTypes eventTypes)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            lock (pathEventTypes)
            {
                pathEventTypes[path] = eventTypes;
            }

            return LogUserDetection(monitorId, name, path, SecurityLogName, null, null, eventTypes, DateTime.Now, false);
        }

        /// <summary>
        /// Removes a monitor's folder; with <paramref name="stop"/> the polling ends once no folder
        /// is left.
        /// </summary>
        internal void RemoveFile(string name, string path, bool stop)
        {
            int left;
            lock (pathEventTypes)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    pathEventTypes.Remove(path);
                }

                left = pathEventTypes.Count;
            }

            if (stop && left == 0 && !disposed)
            {
                pollTimer.Stop();
                isRunning = false;
            }
        }

        private bool CopyEventLogsToExternalDirectory(string maximumLogSize, string logRetentionDays)
        {
            if (!ExecutionControlIdentifier.CanExecute())
            {
                Log.Debug("User detection through the event log is not supported on this platform.");
                return false;
            }

            return true;
        }

        private void GetNumberOfEvents()
        {
            GetNumberOfEvents(false, false, false);
        }

        /// <summary>
        /// Reads the record count; <paramref name="clear"/> drops the records read so far and
        /// <paramref name="refresh"/> reads them again at the next change of folder.
        /// </summary>
        private void GetNumberOfEvents(bool refresh, bool clear, bool resetFailures)
        {
            if (clear)
            {
                eventsSemaphore.Wait();
                try
                {
                    events.Clear();
                }
                finally
                {
                    eventsSemaphore.Release();
                }
            }

            if (resetFailures)
            {
                failureCount = 0;
            }

            isRefreshPending = refresh;
        }

        private static bool VerifyParameters(string taskId, string toolName, MonitoringEventTypes eventTypes)
        {
            return !string.IsNullOrEmpty(taskId) && !string.IsNullOrEmpty(toolName) && eventTypes != MonitoringEventTypes.None;
        }

        private bool AttemptToConnectToManagementScope(ManagementScope scope, string eventLogName, bool reconnect = false)
        {
            if (scope == null)
            {
                failureCount++;
                return false;
            }

            try
            {
                if (reconnect || !scope.IsConnected)
                {
                    scope.Connect();
                }

                return scope.IsConnected;
            }
            catch (Exception ex) when (ex is ManagementException || ex is COMException || ex is NotImplementedException || ex is PlatformNotSupportedException)
            {
                failureCount++;
                Log.Warn(ex, "Could not connect to WMI for the {0} event log.", eventLogName);
                return false;
            }
        }

        private void InvokeApplicationProcessEventLogMethodImmediately(DateTime runDateTime)
        {
            ReadEventsSince(runDateTime);
        }

        private bool EstablishManagementEventWatcherToMonitorPersistentEventLog(ManagementEventWatcher watcher)
        {
            if (watcher == null)
            {
                return false;
            }

            try
            {
                watcher.Start();
                return true;
            }
            catch (Exception ex) when (ex is ManagementException || ex is COMException || ex is NotImplementedException)
            {
                failureCount++;
                Log.Warn(ex, "Could not start the event log watcher.");
                return false;
            }
        }

        private bool IsWatcherEnabled(ManagementEventWatcher watcher)
        {
            return watcher != null && isRunning;
        }

        private void RestartWatcher(bool clear, bool refresh, bool resetFailures)
        {
            GetNumberOfEvents(refresh, clear, resetFailures);
            if (eventWatcher != null)
            {
                try
                {
                    eventWatcher.Stop();
                }
                catch (Exception ex) when (ex is ManagementException || ex is COMException || ex is NotImplementedException)
                {
                }

                EstablishManagementEventWatcherToMonitorPersistentEventLog(eventWatcher);
            }
        }

        /// <summary>
        /// Reads the object-access audit records written since <paramref name="since"/> from the
        /// Security log.
        /// </summary>
        private void ReadEventsSince(DateTime since)
        {
            if (!ExecutionControlIdentifier.CanExecute())
            {
                return;
            }

            var read = new List<EventRecord>();
            try
            {
                using (var log = new EventLog(string.IsNullOrEmpty(sourceName) ? SecurityLogName : sourceName))
                {
                    foreach (EventLogEntry entry in log.Entries)
                    {
                        if (entry.TimeGenerated < since || entry.ReplacementStrings == null
                            || entry.ReplacementStrings.Length <= (int)EventLogEntryPosition.ProcessName)
                        {
                            continue;
                        }

                        var strings = entry.ReplacementStrings;
                        read.Add(new EventRecord
                        {
                            Id = entry.Index,
                            Time = entry.TimeGenerated,
                            AccountOrDevice = strings[(int)EventLogEntryPosition.Domain] + "\\" + strings[(int)EventLogEntryPosition.UserName],
                            ObjectName = strings[(int)EventLogEntryPosition.ObjectPath],
                            ProcessName = strings[(int)EventLogEntryPosition.ProcessName],
                        });
                    }
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException || ex is System.Security.SecurityException || ex is NotSupportedException || ex is System.ComponentModel.Win32Exception)
            {
                Log.Warn(ex, "Could not read the {0} event log.", sourceName);
                return;
            }

            eventsSemaphore.Wait();
            try
            {
                events.AddRange(read.Where(r => events.All(e => e.Id != r.Id)));
            }
            finally
            {
                eventsSemaphore.Release();
            }

            waitHandle.Set();
        }

        /// <summary>
        /// Splits "DOMAIN\user" (or "user@machine") into the account and the machine.
        /// </summary>
        private static KeyValuePair<string, string> CalculateAccountOrDevice(string accountOrDevice)
        {
            if (string.IsNullOrEmpty(accountOrDevice))
            {
                return new KeyValuePair<string, string>(string.Empty, string.Empty);
            }

            var slash = accountOrDevice.IndexOf('\\');
            if (slash >= 0)
            {
                return new KeyValuePair<string, string>(accountOrDevice.Substring(slash + 1), accountOrDevice.Substring(0, slash));
            }

            var at = accountOrDevice.IndexOf('@');
            if (at >= 0)
            {
                return new KeyValuePair<string, string>(accountOrDevice.Substring(0, at), accountOrDevice.Substring(at + 1));
            }

            return new KeyValuePair<string, string>(accountOrDevice, string.Empty);
        }

        /// <summary>
        /// Whether this platform has what event-log detection needs (Windows event log and WMI).
        /// </summary>
        private static class ExecutionControlIdentifier
        {
            internal static bool CanExecute()
            {
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Type.GetType("Mono.Runtime") == null;
            }
        }

        /// <summary>
        /// One object-access audit record.
        /// </summary>
        private sealed class EventRecord
        {
            public int Id;
            public DateTime Time;
            public string AccountOrDevice;
            public string ObjectName;
            public string ProcessName;

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} {1:yyyy-MM-dd HH:mm:ss.fff} {2} {3} {4}\n", Id, Time, AccountOrDevice, ObjectName, ProcessName);
            }
        }

        /// <summary>
        /// The file and time a user is looked for.
        /// </summary>
        private sealed class DetectionContext
        {
            public string UserName;
            public DateTime EventTime;

            internal bool IsRelevant(EventRecord record)
            {
                return string.Equals(record.ObjectName, UserName, StringComparison.OrdinalIgnoreCase);
            }

            internal double GetDistance(EventRecord record)
            {
                return Math.Abs((EventTime - record.Time).TotalMilliseconds);
            }

            internal double GetAge(EventRecord record)
            {
                return (EventTime - record.Time).TotalMilliseconds;
            }
        }

        /// <summary>
        /// The folder walk of a lookup that found no record for the file itself.
        /// </summary>
        private sealed class SearchState
        {
            public DetectionContext Context;
            public string SearchName;
            public string CurrentName;

            internal bool IsMatchingPair(KeyValuePair<string, MonitoringEventTypes> pair)
            {
                return SearchName != null && SearchName.StartsWith(pair.Key, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsMatchingName(EventRecord record)
            {
                return record.ObjectName != null && CurrentName != null
                    && record.ObjectName.StartsWith(CurrentName, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// A registered folder tried during a folder walk.
        /// </summary>
        private sealed class PairScope
        {
            public SearchState Search;
            public KeyValuePair<string, MonitoringEventTypes> Pair;

            internal bool IsMatch(EventRecord record)
            {
                return record.ObjectName != null && record.ObjectName.StartsWith(Pair.Key, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
