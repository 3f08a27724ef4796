/*
 * Controls the running state and teardown of a file-system monitor: stopping, pausing, resuming,
 * final disposal, credentials for network-share paths, and applying stored plugin settings. The
 * methods share the isDisposed, Disabled, Paused and IsRunning flags with the watchers, timers and
 * plugin list. Dispose calls StopMonitoring and then sets isDisposed, after which StopMonitoring,
 * PauseMonitoring and ResumeMonitoring all return false without acting. Each resource field is set
 * to null once released, so a repeated Dispose skips work already done.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using App.Holders;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Utility;

namespace SyroNor.Core.Monitoring
{
    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
        /// <summary>
        /// Tears the monitor down in a fixed order: cancel pending work, detach from the shared
        /// detector, stop monitoring, then release timers, scanner, watchers, mapped drive and
        /// plugins. completeRemoval is passed only to the detector's RemoveFile.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "cancelTokenSource",
            Justification = "Refuse to dispose the cancellation token source, just causes token checks to break.")]
        public void Dispose(bool completeRemoval)
        {
            // Cancelling signals any work holding the token. Clearing the field makes a second
            // Dispose skip this step.
            if (cancellationSource != null)
            {
                cancellationSource.Cancel();
                cancellationSource = null;
            }

            // The field is cleared before StopMonitoring runs below, so StopMonitoring's own
            // RemoveFile call is skipped during disposal, and only the caller's completeRemoval
            // value is used.
            if (eventLogDetector != null)
            {
                // The detector is shared by every monitor, so this monitor's folder is removed from
                // it and the detector itself stays alive (EventLogUserDetection.Shutdown ends it).
                eventLogDetector.RemoveFile(Name, PathToMonitor, completeRemoval);
                eventLogDetector = null;
            }

            // This must run before isDisposed is set, since StopMonitoring returns false once
            // that flag is true. It also reads flushTimer without a null check, so the timers are
            // disposed only after it.
            StopMonitoring(Disabled);
            // From here on, StopMonitoring, PauseMonitoring and ResumeMonitoring return false at
            // once.
            isDisposed = true;

            if (flushTimer != null)
            {
                flushTimer.Dispose();
                flushTimer = null;
            }

            if (snapshotTimer != null)
            {
                snapshotTimer.Dispose();
                snapshotTimer = null;
            }

            if (idleTimer != null)
            {
                idleTimer.Dispose();
                idleTimer = null;
            }

            if (fileScanner != null)
            {
                fileScanner.Dispose();
                fileScanner = null;
            }

            // The handlers are detached before disposal so the watcher holds no references into
            // this monitor. This watcher carries change, delete, failure, rename and buffer-error
            // events, while fileWatcher below carries only creation and buffer errors.
            if (fileWatcher2 != null)
            {
                fileWatcher2.Changed -= OnFileChanged;
                fileWatcher2.Deleted -= OnFileDeleted;
                fileWatcher2.Failed -= OnFileError;
                // Removing through a new ChangeHandler works because delegate equality compares
                // the target and the method.
                fileWatcher2.Renamed -= new ChangeHandler(OnFileRenamed);
                fileWatcher2.Error -= OnBufferError;
                fileWatcher2.Dispose();
                fileWatcher2 = null;
            }

            if (fileWatcher != null)
            {
                fileWatcher.Created -= OnFileCreated;
                fileWatcher.Error -= OnBufferError;
                fileWatcher.Dispose();
                fileWatcher = null;
            }

            if (mappedDrive != null)
            {
                mappedDrive.Dispose();
                mappedDrive = null;
            }

            // Only plugins that implement IDisposable are disposed. The list is dropped either
            // way.
            if (monitorPlugins != null)
            {
                foreach (var plugin in monitorPlugins)
                {
                    var disposable = plugin as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                monitorPlugins = null;
            }
        }

        /// <summary>
        /// Builds a status line from resource fragments. Optional features add their text only when
        /// their flags are set. The event count uses invariant culture, and a placeholder is used
        /// when fileWatcher2 is null, for example after Dispose.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(new object[]
            {
                IsRunning ? Resources.Running : Resources.Stopped,
                Resources.FileSystemMonitorToStringPath,
                PathToMonitor,
                Resources.FileSystemMonitorToStringOptions,
                PollDueToInactiveness ? Resources.FileSystemMonitorToStringDueToInactiveness : string.Empty,
                SnapshotsEnabled ? Resources.FileSystemMonitorToStringSnapshots : string.Empty,
                IncludeEventUser ? Resources.FileSystemMonitorToStringUserDetection : string.Empty,
                Resources.FileSystemMonitorToStringQueueInterval,
                QueueIntervalMilliseconds,
                Resources.FileSystemMonitorToStringEventCount,
                fileWatcher2 != null ? fileWatcher2.EventCount.ToString(CultureInfo.InvariantCulture) : Resources.FileSystemMonitorToStringNoCountAvailable,
                Resources.FileSystemMonitorToStringEnd
            });
        }

        /// <summary>
        /// A true argument also clears Paused, so a disabled monitor is tracked by Disabled alone.
        /// A false argument leaves Paused unchanged. The result is the negation of IsRunning after
        /// it is set to false.
        /// </summary>
        public bool StopMonitoring(bool disable)
        {
            if (isDisposed)
            {
                return false;
            }

            if (disable)
            {
                Paused = false;
            }

            Disabled = disable;
            IsRunning = false;

            if (fileWatcher2 != null)
            {
                fileWatcher2.EnableRaisingEvents = false;
            }

            if (fileWatcher != null)
            {
                fileWatcher.EnableRaisingEvents = false;
            }

            flushTimer.Stop();

            // Unlike Dispose, this path always requests complete removal from the detector.
            if (eventLogDetector != null)
            {
                eventLogDetector.RemoveFile(Name, PathToMonitor, true);
            }

            if (snapshotTimer != null)
            {
                snapshotTimer.Stop();
            }

            if (idleTimer != null)
            {
                idleTimer.Stop();
            }

            // For a network path, the last snapshot tick count is written as invariant digits to a
            // test file at the share root. For example, ticks of 5000 are written as "5000".
            // Nothing is written when the count is zero or negative. IO and access failures are
            // logged as warnings and do not stop the shutdown.
            if (IsUncResolvableAndToBeMonitored)
            {
                if (!string.IsNullOrEmpty(UncRootPath))
                {
                    long lastSnapshotTicks = LastSnapshotTicks;
                    if (lastSnapshotTicks > 0)
                    {
                        try
                        {
                            File.WriteAllText(Path.Combine(UncRootPath, UncAuthenticate.UncTestFileName),
                                              lastSnapshotTicks.ToString(CultureInfo.InvariantCulture));
                        }
                        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                        {
                            Log.Warn(ex, Resources.UnableToSetLastAccessTimeForGoodCitizenshipWithUncPath);
                        }
                    }
                }
            }

            Log.DebugFormat(Resources.StoppedFileSystemMonitoring, PathToMonitor, Name);
            return IsRunning == false;
        }

        /// <summary>
        /// Returns false when the monitor is disposed, already paused or disabled. Otherwise it
        /// pauses every plugin and stops the flush and idle timers. The watchers and the snapshot
        /// timer are left as they are.
        /// </summary>
        public bool PauseMonitoring()
        {
            if (isDisposed || (Paused || Disabled))
            {
                return false;
            }

            Paused = true;
            if (monitorPlugins != null)
            {
                foreach (var monitorPlugin in monitorPlugins)
                {
                    monitorPlugin.PauseProcessing();
                }
            }

            flushTimer.Stop();
            if (idleTimer != null)
            {
                idleTimer.Stop();
            }

            return true;
        }

        /// <summary>
        /// Acts only when the monitor is paused or disabled. It clears both flags and resumes every
        /// plugin, then returns ChangeState's result.
        /// </summary>
        public bool ResumeMonitoring()
        {
            if (isDisposed || (Paused == false && Disabled == false))
            {
                return false;
            }

            Disabled = false;
            Paused = false;
            if (monitorPlugins != null)
            {
                foreach (var monitorPlugin in monitorPlugins)
                {
                    monitorPlugin.ResumeProcessing();
                }
            }

            return ChangeState();
        }

        /// <summary>
        /// Forwards to the overload with true.
        /// </summary>
        public void TakeSnapshot()
        {
            TakeSnapshot(true);
        }
        
        /// <summary>
        /// Clears the stored credentials and any existing mapped drive first, so a path that is not
        /// a network share ends up with empty credentials and returns true.
        /// </summary>
        public bool SetUserNameAndPassword(string userName, string password)
        {
            UserName = string.Empty;
            Password = string.Empty;
            if (mappedDrive != null)
            {
                mappedDrive.Dispose();
                mappedDrive = null;
            }

            var path = PathToMonitor;
            // A path that starts with two separator characters, such as a share path of the form
            // \\server\share, is treated as a network share.
            if (path.StartsWith(Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar,
                                StringComparison.OrdinalIgnoreCase))
            {
                UserName = userName ?? string.Empty;
                Password = password ?? string.Empty;
                if (!string.IsNullOrEmpty(UserName))
                {
                    if (!UserName.Contains('\\'))
                    {
                        UserName = "{0}\\{1}".FormatWith(Environment.MachineName, UserName);
                    }
                }

                if (!string.IsNullOrEmpty(UserName))
                {
                    mappedDrive = new MappedDrive();
                    try
                    {
                        mappedDrive.Connect(PathToMonitor,
                                            UserName.Split('\\').LastOrDefault(),
                                            UserName.Split('\\').FirstOrDefault(),
                                            Password);
                    }
                    catch (Win32Exception ex)
                    {
                        // A connection failure is logged and reported as false, and the caller may
                        // retry.
                        Log.Warn(ex, Resources.PasswordProtectedServiceNotStartedDueToErrorCouldBeTransient, UserName);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Applies each deferred key and value through the overload with a null third argument.
        /// </summary>
        public void LoadPluginSettings()
        {
            foreach (var s in pluginSettings)
            {
                LoadPluginSettings(s.Key, s.Value, null);
            }
            
            // Clearing the stored settings means a later call applies nothing new.
            pluginSettings.Clear();
        }
    }
}
