// The members the other FileSystemMonitor pieces call but none holds: the start path
// (StartMonitoring), the run flag, the include/exclude filter, snapshots, plugin settings and the
// small classes the event queue hands events through.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;

using App.Holders;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;

namespace SyroNor.Core.Monitoring
{
    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
        /// <summary>
        /// Extensions whose temporary-file renames are raised again as a change (ProcessEventQueue).
        /// The name prefixes that go with them are in the hidden string table, so none is listed.
        /// </summary>
        private static readonly string[] monitoredExtensions = new string[0];

        /// <summary>
        /// What NetworkUserDetection answers when it finds no user.
        /// </summary>
        private const string NoNetworkUser = "Unable to retrieve user information.";
        private const string NoNetworkSession = "Unavailable or Expired Session";

        /// <summary>
        /// Gets or sets whether queued items are compressed.
        /// </summary>
        [Browsable(false)]
        public bool CompressItems { get; set; }

        /// <summary>
        /// Gets or sets whether queued items are encrypted.
        /// </summary>
        [Browsable(false)]
        public bool EncryptItems { get; set; }

        /// <summary>
        /// True from a successful <see cref="StartMonitoring"/> until the monitor stops.
        /// </summary>
        private bool IsRunning { get; set; }

        /// <summary>
        /// A disposed monitor does not process its queue any more.
        /// </summary>
        private bool IsDisposed
        {
            get { return isDisposed; }
        }

        /// <summary>
        /// The monitor's name: its description, or else the path it watches.
        /// </summary>
        private string Name
        {
            get { return string.IsNullOrEmpty(Description) ? UserDefinedPath : Description; }
        }

        private string LocalPath
        {
            set { localPathCache = value; }
        }

        /// <summary>
        /// Event-log user detection needs the audit policy, which only an administrator can set.
        /// </summary>
        private bool UsesEventLogDetection
        {
            get { return eventLogDetector != null; }
        }

        private bool SnapshotsEnabled
        {
            get { return UseSnapshots || (eventTypes & MonitoringEventTypes.Snapshot) == MonitoringEventTypes.Snapshot; }
        }

        private Statistics ProcessedEvents
        {
            get { return Stats; }
        }

        private bool PollDueToInactiveness
        {
            get { return InactivityTime > TimeSpan.Zero; }
        }

        private double QueueIntervalMilliseconds
        {
            get { return flushTimer != null ? flushTimer.Interval : 0d; }
        }

        private bool IsUncResolvableAndToBeMonitored
        {
            get { return IsUncPath(PathToMonitor) && !string.Equals(LocalPathToMonitor, PathToMonitor, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// "\\server\share" of a UNC path, else empty.
        /// </summary>
        private string UncRootPath
        {
            get
            {
                if (!IsUncPath(PathToMonitor))
                {
                    return string.Empty;
                }

                var segments = PathToMonitor.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                if (segments.Length < 2)
                {
                    return string.Empty;
                }

                return new string(Path.DirectorySeparatorChar, 2) + segments[0] + Path.DirectorySeparatorChar + segments[1];
            }
        }

        private long LastSnapshotTicks
        {
            get { return fileScanner != null ? fileScanner.PreviousSnapshotTimeStamp.Ticks : 0L; }
        }

        /// <summary>
        /// Starts watching: sets the watchers' folder and filter, switches them on and starts the
        /// queue timer, the snapshot timer (when snapshots are used) and the inactivity timer.
        /// </summary>
        /// <returns>True when the monitor runs afterwards.</returns>
        public bool StartMonitoring()
        {
            // A disposed, disabled or paused monitor is not started here; Resume clears the flags.
            if (isDisposed || Disabled || Paused)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(UserName) && mappedDrive == null && IsUncPath(PathToMonitor))
            {
                SetUserNameAndPassword(UserName, Password);
            }

            var path = LocalPathToMonitor;
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                Log.Warn("The folder '{0}' is not available, the monitor is not started.", PathToMonitor);
                return false;
            }

            try
            {
                fileWatcher2.Path = path;
                fileWatcher2.Filter = "*";
                fileWatcher.Path = path;
                fileWatcher.Filter = "*";
                fileWatcher2.EnableRaisingEvents = true;
                fileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is UnauthorizedAccessException || ex is PlatformNotSupportedException)
            {
                HandleError(ex, "The monitor of '{0}' could not be started.", path);
                fileWatcher2.EnableRaisingEvents = false;
                fileWatcher.EnableRaisingEvents = false;
                return false;
            }

            IsRunning = true;
            flushTimer.Start();

            if (SnapshotsEnabled && !string.IsNullOrEmpty(SnapshotFile))
            {
                if (fileScanner == null)
                {
                    fileScanner = new FileSnapshotWatcher(path, SnapshotFile);
                }

                // What changed while the monitor was off is found by comparing with the snapshot
                // saved before (the first start saves the baseline).
                Task.Factory.StartNew(() => Change(true), cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith(DelegateCache.Instance.OnTaskFaulted, TaskContinuationOptions.OnlyOnFaulted);
                snapshotTimer.Start();
            }

            if (idleTimer != null)
            {
                idleTimer.Start();
            }

            SetEventLogDetection(true);
            Log.Info("Started monitoring '{0}' ({1}).", PathToMonitor, Name);
            return true;
        }

        /// <summary>
        /// Loads one plugin's settings: the settings stored with this monitor (read from XML) fill
        /// in what the given settings lack, and every imported plugin of that name gets them.
        /// </summary>
        public void LoadPluginSettings(string pluginName, IDictionary<string, object> settings, IDictionary<string, object> options)
        {
            var plugins = (monitorPlugins ?? Enumerable.Empty<IMonitoringPlugin>())
                .Where(p => p != null && string.Equals(p.PluginName, pluginName, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (plugins.Count == 0)
            {
                return;
            }

            IDictionary<string, object> stored;
            if (pluginSettings.TryRemove(pluginName, out stored) && !ReferenceEquals(stored, settings))
            {
                if (settings == null)
                {
                    settings = stored;
                }
                else
                {
                    foreach (var setting in stored.Where(s => !settings.ContainsKey(s.Key)))
                    {
                        settings[setting.Key] = setting.Value;
                    }
                }
            }

            foreach (var plugin in plugins)
            {
                plugin.LoadSettings(Id, settings ?? new Dictionary<string, object>(), options ?? new Dictionary<string, object>());
            }
        }

        /// <summary>
        /// The local form of the watched path (a UNC path on this machine's own share becomes the
        /// share's folder); also sets <see cref="MachineName"/>, the server of a UNC path or else
        /// this machine.
        /// </summary>
        private string ResolveLocalPath(string path)
        {
            localPathCache = string.Empty;
            var segments = (path ?? string.Empty).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            MachineName = IsUncPath(path) && segments.Length > 0 ? segments[0] : Environment.MachineName;
            return LocalPathToMonitor;
        }

        private static bool IsUncPath(string path)
        {
            return !string.IsNullOrEmpty(path)
                && path.StartsWith(new string(Path.DirectorySeparatorChar, 2), StringComparison.Ordinal);
        }

        private static bool GetIsXmlMonitor(FileSystemMonitor monitor)
        {
            return monitor.IncludeSubdirectories;
        }

        private static bool GetIsXmlIncludeMonitor(FileSystemMonitor monitor)
        {
            return monitor.SnapshotsEnabled;
        }

        /// <summary>
        /// The expression of each pattern, built once: the filter runs for every event and snapshot file.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Regex> patternRegexes =
            new System.Collections.Concurrent.ConcurrentDictionary<string, Regex>(StringComparer.Ordinal);

        private static Regex PatternToRegex(string pattern)
        {
            return patternRegexes.GetOrAdd(pattern, p => new Regex("^" + Regex.Escape(p).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase));
        }

        private static bool Matches(string pattern, string path)
        {
            if (PatternToRegex(pattern).IsMatch(path))
            {
                return true;
            }

            // "*\name" (a bare name made into a pattern) also matches the name alone.
            var anyFolder = "*" + Path.DirectorySeparatorChar;
            return pattern.StartsWith(anyFolder, StringComparison.Ordinal)
                && PatternToRegex(pattern.Substring(anyFolder.Length)).IsMatch(Path.GetFileName(path) ?? string.Empty);
        }

        /// <summary>
        /// The path is filtered out when it matches an exclude pattern, or when include patterns
        /// are set and it matches none of them.
        /// </summary>
        private bool Filter(string path, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (excludePatterns.Any(p => Matches(p, path)))
            {
                return true;
            }

            return includePatterns.Count > 0 && !includePatterns.Any(p => Matches(p, path));
        }

        /// <summary>
        /// True when the event passes the include and exclude patterns; inactivity and error events
        /// concern the folder itself and always pass.
        /// </summary>
        private bool HandleInclude(FileChangeEvent e)
        {
            if (e.EventType == MonitoringEventTypes.Inactivity || e.EventType == MonitoringEventTypes.Error)
            {
                return true;
            }

            return !IsIgnoredPath(e.OriginatingFullPath);
        }

        /// <summary>
        /// Counts the event; any event but an inactivity event starts the inactivity period again.
        /// </summary>
        private void UpdateLastEventTime(FileChangeEvent e)
        {
            Stats.Received(e.EventTime);
            if (e.EventType != MonitoringEventTypes.Inactivity && idleTimer != null && IsRunning && !Paused)
            {
                idleTimer.Stop();
                idleTimer.Start();
            }
        }

        private bool HasWatchers()
        {
            return fileWatcher2 != null && fileWatcher != null;
        }

        private void SetPollingWatcherEvents(MonitoringEventTypes types)
        {
            EventTypes = types;
        }

        /// <summary>
        /// Registers (or removes) this monitor's folder with the shared event-log detector.
        /// </summary>
        private void SetEventLogDetection(bool enable)
        {
            UserDetectionRunning = enable && IsRunning && eventLogDetector != null
                && eventLogDetector.AddFile(Id, Name, LocalPathToMonitor, EventTypes);
        }

        private bool ChangeState()
        {
            return StartMonitoring();
        }

        /// <summary>
        /// While running, a tick of the snapshot timer compares the folder with its last snapshot;
        /// a subscriber that clears IsRunning on an event stops the monitor.
        /// </summary>
        private void Change(bool running)
        {
            if (!running)
            {
                StopMonitoring(false);
                return;
            }

            if (IsRunning && !Paused && SnapshotsEnabled)
            {
                TakeSnapshot(false);
            }
        }

        /// <summary>
        /// Compares the folder with its last snapshot and queues what was created, deleted and
        /// changed meanwhile (as synthetic events). With <paramref name="all"/> every file written
        /// since its record counts as changed.
        /// </summary>
        private void TakeSnapshot(bool all)
        {
            if (fileScanner == null)
            {
                if (string.IsNullOrEmpty(SnapshotFile) || string.IsNullOrEmpty(LocalPathToMonitor))
                {
                    return;
                }

                fileScanner = new FileSnapshotWatcher(LocalPathToMonitor, SnapshotFile);
            }

            if (!fileScanner.UpdateSnapshot(IncludeSubdirectories, name => !IsIgnoredPath(name)))
            {
                return;
            }

            foreach (var e in fileScanner.GetCreatedEvents())
            {
                eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Created, true, e.FullPath, string.Empty));
            }

            foreach (var e in fileScanner.GetDeletedEvents())
            {
                eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Deleted, true, e.FullPath, string.Empty));
            }

            foreach (var e in all ? fileScanner.GetAllEvents(false) : fileScanner.GetChangedEvents())
            {
                eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Changed, true, e.FullPath, string.Empty));
            }

            fileScanner.ClearBuffers();
        }

        private static bool CanFileBackup(string path, bool includeDirectories)
        {
            return File.Exists(path) || (includeDirectories && Directory.Exists(path));
        }

        private void TryChangeStatus(string path, DateTime time)
        {
            Stats.NewFile(path, time);
        }

        private void HandleError(Exception exception, string message, params object[] args)
        {
            Log.Error(exception, message, args);
        }

        /// <summary>
        /// Who changed the file, when user detection is on: the event-log detector, and for a file
        /// on a share the server's open files and sessions ("user@machine"). Null when unknown.
        /// </summary>
        internal UserInformation FindUser(string path, DateTime time)
        {
            var detector = eventLogDetector;
            if (detector == null)
            {
                return null;
            }

            var user = detector.FindUserInformation(path, time);
            if (user != null || !IsUncPath(path))
            {
                return user;
            }

            var text = Helpers.NetworkUserDetection.GetChangeEventUserInformation(path);
            if (string.IsNullOrEmpty(text) || text == NoNetworkUser || text == NoNetworkSession)
            {
                return null;
            }

            // "user@machine" is split; a bare user (the one file open) or "Possible Users: a@host,
            // b@host" is shown as it is.
            var at = text.LastIndexOf('@');
            if (at < 0 || text.Contains(", "))
            {
                return new UserInformation(text, null, null, null);
            }

            return new UserInformation(text.Substring(0, at), text.Substring(at + 1), null, null);
        }

        /// <summary>
        /// The element and attribute names of the XML form (ReadXml / WriteXml).
        /// </summary>
        private static class XmlNames
        {
            internal const string Id = "Id";
            internal const string Description = "Description";
            internal const string Path = "Path";
            internal const string UserName = "UserName";
            internal const string Password = "Password";
            internal const string EventTypes = "EventTypes";
            internal const string TriggerInactivityForAllEvents = "TriggerInactivityForAllEvents";
            internal const string InactivityTime = "InactivityTime";
            internal const string IncludeSubdirectories = "IncludeSubdirectories";
            internal const string IncludeProperties = "IncludeProperties";
            internal const string IncludeFiles = "IncludeFiles";
            internal const string IncludeDirectories = "IncludeDirectories";
            internal const string UseSnapshots = "UseSnapshots";
            internal const string SnapshotFile = "SnapshotFile";
            internal const string SnapshotInterval = "SnapshotInterval";
            internal const string IncludeEventUser = "IncludeEventUser";
            internal const string Disabled = "Disabled";
            internal const string Include = "Include";
            internal const string Exclude = "Exclude";
            internal const string Pattern = "Pattern";

            /// <summary>A bare name becomes "*" + separator + name, matching it in any folder.</summary>
            internal const string WildcardPrefix = "*";

            /// <summary>A pattern starting with "." is relative to the watched folder and stays.</summary>
            internal const string RelativePrefix = ".";
        }

        /// <summary>
        /// The file in the root of a share that the last snapshot time is written to on stop.
        /// </summary>
        private static class UncAuthenticate
        {
            internal const string UncTestFileName = "SyroNor.DirectoryMonitor.lastsnapshot";
        }

        /// <summary>
        /// One event taken from the queue, with its monitor.
        /// </summary>
        private sealed class EventCapture
        {
            public FileSystemMonitor Owner;

            public FileChangeEvent QueuedEvent;

            internal void OnMonitoringEventRaised(Task task)
            {
                if (task.IsFaulted)
                {
                    Log.Error(task.Exception, "Handing on the {0} event of '{1}' failed.", QueuedEvent.EventType, QueuedEvent.OriginatingFullPath);
                }
            }
        }

        /// <summary>
        /// The event and the time it is reported with.
        /// </summary>
        private sealed class PathCapture
        {
            public EventCapture Capture;

            public DateTime EventTime;
        }

        /// <summary>
        /// Fills the event's details from the queued change and raises it on the monitor.
        /// </summary>
        private sealed partial class TaskCapture
        {
            public PathCapture State;

            public MonitoringEventArgs Args;

            internal void RaiseMonitoringEvent()
            {
                var queued = State.Capture.QueuedEvent;
                var owner = State.Capture.Owner;

                Args.EventType = queued.EventType;
                Args.IsSyntheticEvent = queued.IsSynthetic;
                if (queued.EventType == MonitoringEventTypes.Renamed)
                {
                    Args.OldFullPath = queued.OldFullPath;
                }

                if (queued.EventType != MonitoringEventTypes.Inactivity && queued.EventType != MonitoringEventTypes.Error)
                {
                    Args.User = owner.FindUser(queued.OriginatingFullPath, State.EventTime);
                }

                owner.RaiseMonitoringEvent(Args);
            }
        }

        internal sealed partial class DelegateCache
        {
            internal void OnTaskFaulted(Task task)
            {
                Log.Error(task.Exception, "A monitor state change failed.");
            }
        }

        private sealed partial class MonitoringEventForwarder
        {
            internal void NotifyPlugin(IMonitoringPluginSystem plugin)
            {
                plugin.HandleEvent(this.Args);
            }
        }
    }
}
