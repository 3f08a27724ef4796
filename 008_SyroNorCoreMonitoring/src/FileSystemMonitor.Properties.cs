#define CODE_ANALYSIS

namespace SyroNor.Core.Monitoring
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Timers;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using App.Holders;

    using Utility;

    using Core.Plugin;
    using Core.Plugin.Contracts;

    #endregion

    /// <summary>
    /// Defines the FileSystemMonitor class.
    /// </summary>
    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
        #region Properties

        #region Public

        /// <summary>
        /// Gets the LocalPathToMonitor.
        /// </summary>
        [DisplayName("Local Path")]
        public string LocalPathToMonitor
        {
            get
            {
                // Only a resolved UNC path is cached, and nothing in this getter clears the cache,
                // so it wins over later reads of PathToMonitor. An unresolved path is not cached,
                // so each read enumerates sessions again.
                if (!string.IsNullOrEmpty(localPathCache))
                {
                    return localPathCache;
                }

                if (!string.IsNullOrEmpty(PathToMonitor))
                {
                    var path = PathToMonitor;

                    // A path starting with two separator characters is a UNC path. For example,
                    // "\\srv\data\in\x" splits into ["srv", "data", "in", "x"], where "srv" is the
                    // server and "data" is the share.
                    if (path.StartsWith(Path.DirectorySeparatorChar + Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        var uncPathSegments = PathToMonitor.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                        // A server and a share segment are both needed before the share can be
                        // looked up. "\\srv" alone falls through and returns PathToMonitor
                        // unchanged.
                        if (uncPathSegments.Count() >= 2)
                        {
                            var serverName = uncPathSegments[0];
                            var shareName = uncPathSegments[1];
                            List<NetApiNative.ShareInfo502> shareInfo;
                            try
                            {
                                NetworkShareEnumerator.EnumerateShares(serverName, out shareInfo);
                            }
                            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is System.ComponentModel.Win32Exception)
                            {
                                // The share list comes from netapi32 (Windows only): without it the
                                // path stays as given.
                                shareInfo = new List<NetApiNative.ShareInfo502>();
                            }

                            var share = shareInfo.FirstOrDefault(c => string.Equals(c.NetName, shareName, StringComparison.OrdinalIgnoreCase));
                            // If there is no usable Path, resolution stops and the original
                            // path is returned below.
                            if (!string.IsNullOrEmpty(share.Path))
                            {
                                // The segments after the share are joined onto the share's
                                // Path. For the example above this gives
                                // Path.Combine(Path, "in\x").
                                var localPathParts = new[] { share.Path, string.Join(Path.DirectorySeparatorChar.ToString(), uncPathSegments.Skip(2)) };
                                localPathCache = Path.Combine(localPathParts);
                                return localPathCache;
                            }
                        }
                    }
                }

                return PathToMonitor;
            }
        }

        /// <summary>
        /// Gets or sets the MachineName.
        /// </summary>
        [DisplayName("Machine Name")]
        public string MachineName { get; private set; }

        /// <summary>
        /// Gets or sets the UserName.
        /// </summary>
        [DisplayName("User Name")]
        public string UserName { get; private set; }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        [DisplayName("Password")]
        [Browsable(false)]
        public string Password { get; private set; }

        /// <summary>
        /// <para>Gets or sets a value indicating whether <see cref="UseSnapshots" />.</para> <para>Default: <see langword="false" />.</para>
        /// </summary>
        [DisplayName("Use Snapshots")]
        public bool UseSnapshots { get; set; }

        /// <summary>
        /// Gets or sets the SnapshotFile.
        /// </summary>
        [DisplayName("Snapshot File")]
        public string SnapshotFile { get; set; }

        /// <summary>
        /// Gets or sets the SettingsDirectory.
        /// </summary>
        [DisplayName("Settings Directory")]
        public string SettingsDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether user detection is running.
        /// </summary>
        /// <value>true</value>
        [DisplayName("User Detection Enabled")]
        public bool UserDetectionRunning { get; private set; }

        /// <summary>
        /// Sets a value indicating whether [use event log detection].
        /// </summary>
        /// <value>true</value>
        [DisplayName("User Detection")]
        public bool IncludeEventUser
        {
            get
            {
                return eventLogDetector != null;
            }

            set
            {
                if (value)
                {
                    // Enabling reuses an existing detector and otherwise takes the shared
                    // instance.
                    if (eventLogDetector == null)
                    {
                        eventLogDetector = EventLogUserDetection.Instance;
                    }
                }
                else
                {
                    if (eventLogDetector != null)
                    {
                        // The folder is removed from the detector and the field is cleared; the
                        // detector is shared by every monitor, so it stays alive. Disabling when no
                        // detector is set changes nothing.
                        eventLogDetector.RemoveFile(Name, PathToMonitor, true);
                        eventLogDetector = null;
                        SetEventLogDetection(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="TriggerInactivityForAllEvents" />.
        /// <para>Defines whether an inactivity event should be raised for all other event types.</para>
        /// </summary>
        [DisplayName("Trigger Inactivity For All Events")]
        public bool TriggerInactivityForAllEvents
        {
            get
            {
                return inactivityForAllEvents;
            }

            set
            {
                inactivityForAllEvents = value;
                // Handler subscriptions depend on this flag, so they are recomputed here from the
                // current eventTypes.
                SetPollingWatcherEvents(eventTypes);
            }
        }

        /// <summary>
        /// Gets or sets the InactivityTime.
        /// </summary>
        [DisplayName("Inactivity Time")]
        public TimeSpan InactivityTime
        {
            get
            {
                if (idleTimer == null)
                {
                    return TimeSpan.Zero;
                }

                return inactivityTime;
            }

            set
            {
                // The value is stored even when no timer exists. The getter still reports
                // TimeSpan.Zero until a timer has been created.
                inactivityTime = value;

                // Stop timer if new value is less than or equal to TimeSpan.Zero.
                if (value <= TimeSpan.Zero && idleTimer != null)
                {
                    idleTimer.Elapsed -= OnPollTick;
                    idleTimer.Stop();
                    idleTimer = null;
                }

                // Create timer if new value is greater than TimeSpan.Zero.
                if (value > TimeSpan.Zero && idleTimer == null)
                {
                    idleTimer = new Timer();
                    // With AutoReset off, the timer fires once per Start and has to be started
                    // again for the next period.
                    idleTimer.AutoReset = false;
                }

                if (idleTimer != null)
                {
                    if (value > TimeSpan.Zero)
                    {
                        idleTimer.Interval = value.TotalMilliseconds;
                    }

                    // The timer is stopped and its handler is removed and then re-added. This
                    // leaves exactly one OnPollTick subscription whether the timer is new or
                    // reused.
                    idleTimer.Stop();
                    idleTimer.Elapsed -= OnPollTick;
                    idleTimer.Elapsed += OnPollTick;

                    // Only start the timer if the FileSystemMonitor is not disabled and the monitor had already been started
                    if (!Disabled)
                    {
                        // A timer for a monitor that is not started, or has no watchers, is
                        // configured here but left stopped.
                        if (IsRunning && HasWatchers())
                        {
                            idleTimer.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the List of <see cref="MonitoringEventTypes"/>.
        /// </summary>
        [DisplayName("Event Types")]
        public MonitoringEventTypes EventTypes
        {
            get
            {
                // This goes through the property, so a missing idle timer counts as zero and
                // Inactivity is not reported.
                if (this.InactivityTime > TimeSpan.Zero)
                {
                    return eventTypes | MonitoringEventTypes.Inactivity;
                }

                return eventTypes;
            }

            set
            {
                // Inactivity is never stored in eventTypes. The getter adds it back only while
                // InactivityTime is positive, so InactivityTime alone controls that flag.
                eventTypes = value & ~MonitoringEventTypes.Inactivity;

                // remove event handlers
                fileWatcher2.Changed -= OnFileChanged;
                fileWatcher2.Deleted -= OnFileDeleted;
                fileWatcher2.Failed -= OnFileError;
                fileWatcher2.Renamed -= OnFileRenamed;
                fileWatcher.Created -= OnFileCreated;

                // add event handlers
                if ((eventTypes & MonitoringEventTypes.Modified) == MonitoringEventTypes.Modified ||
                    (eventTypes & MonitoringEventTypes.Deleted) == MonitoringEventTypes.Deleted ||
                    (eventTypes & MonitoringEventTypes.Error) == MonitoringEventTypes.Error ||
                    (eventTypes & MonitoringEventTypes.Renamed) == MonitoringEventTypes.Renamed ||
                    inactivityForAllEvents)
                {
                    fileWatcher2.Changed += OnFileChanged;
                    fileWatcher2.Deleted += OnFileDeleted;
                    fileWatcher2.Failed += OnFileError;
                    fileWatcher2.Renamed += OnFileRenamed;
                }

                // add created event handler
                if ((eventTypes & MonitoringEventTypes.Created) == MonitoringEventTypes.Created ||
                    inactivityForAllEvents)
                {
                    fileWatcher.Created += OnFileCreated;
                }
            }
        }

        /// <summary>
        /// Gets the List of user search filters.
        /// </summary>
        [DisplayName("Include Patterns")]
        public ISet<string> IncludePatterns
        {
            get
            {
                return includePatterns;
            }
        }

        /// <summary>
        /// Gets the List of user ignore filters.
        /// </summary>
        [DisplayName("Exclude Patterns")]
        public ISet<string> ExcludePatterns
        {
            get
            {
                return excludePatterns;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [include subdirectories].
        /// </summary>
        /// <value>true</value>
        [DisplayName("Include Subdirectories")]
        public bool IncludeSubdirectories
        {
            get
            {
                // Subdirectories count as included only when both watchers include them. Without
                // both watchers the reported default is true.
                if (fileWatcher2 != null && fileWatcher != null)
                {
                    if (fileWatcher2.IncludeSubdirectories)
                    {
                        return fileWatcher.IncludeSubdirectories;
                    }

                    return false;
                }

                // Default
                return true;
            }

            set
            {
                // The value is applied only when both watchers exist, which keeps them in step.
                // Otherwise it is dropped.
                if (fileWatcher2 != null)
                {
                    if (fileWatcher != null)
                    {
                        fileWatcher2.IncludeSubdirectories = value;
                        fileWatcher.IncludeSubdirectories = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [include properties].
        /// </summary>
        /// <value>true</value>
        [DisplayName("Include File Properties")]
        public bool IncludeProperties
        {
            get
            {
                if (fileWatcher2 != null)
                {
                    // The result is true only when all five property flags are set. A filter with
                    // only some of them reads as false.
                    if ((fileWatcher2.NotifyFilter & (NotifyFilters.Attributes | NotifyFilters.LastAccess | NotifyFilters.LastWrite | NotifyFilters.Security | NotifyFilters.Size)) == (NotifyFilters.Attributes | NotifyFilters.LastAccess | NotifyFilters.LastWrite | NotifyFilters.Security | NotifyFilters.Size))
                    {
                        return true;
                    }

                    return false;
                }

                // Default
                return true;
            }

            set
            {
                if (fileWatcher2 != null)
                {
                    if (value)
                    {
                        // The name flags stay in both branches, so deletes and renames are still
                        // reported; true adds the property flags, false keeps write and size.
                        fileWatcher2.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.LastAccess | NotifyFilters.LastWrite | NotifyFilters.Security | NotifyFilters.Size;
                    }
                    else
                    {
                        fileWatcher2.NotifyFilter = NotifyFilters.CreationTime | NotifyFilters.DirectoryName | NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [include files].
        /// </summary>
        /// <value>true</value>
        [DisplayName("Include Files")]
        public bool IncludeFiles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include directories].
        /// </summary>
        /// <value>true</value>
        [DisplayName("Include Directories")]
        public bool IncludeDirectories { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FileSystemMonitor"/> is disabled.
        /// </summary>
        /// <value><c>true</c> if disabled; otherwise, <c>false</c>.</value>
        [DisplayName("Disabled")]
        public bool Disabled { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [enable raising events].
        /// </summary>
        /// <value><c>true</c> if [enable raising events]; otherwise, <c>false</c>.</value>
        [DisplayName("Enabled")]
        public bool Enabled
        {
            get
            {
                // With both watchers present, both must raise events. With fileWatcher missing,
                // fileWatcher2 alone decides.
                if (fileWatcher2 != null && fileWatcher != null)
                {
                    if (fileWatcher2.EnableRaisingEvents && fileWatcher.EnableRaisingEvents)
                    {
                        return true;
                    }
                }
                else
                {
                    if (fileWatcher2 != null && fileWatcher2.EnableRaisingEvents)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FileSystemMonitor"/> is paused.
        /// </summary>
        /// <value><c>true</c> if paused; otherwise, <c>false</c>.</value>
        [DisplayName("Paused")]
        public bool Paused { get; private set; }

        /// <summary>
        /// Gets a value indicating whether an administrator is required to monitor events.
        /// </summary>
        /// <value>
        /// If in <see cref="EventTypes"/> the value <see cref="MonitoringEventTypes.Uninitialised"/> is contained,
        /// admin priviliges are required.
        /// </value>
        [DisplayName("Requires Admin")]
        public bool RequiresAdmin
        {
            get
            {
                // This reads EventTypes through the getter, so it sees the stored types plus any
                // Inactivity derived from InactivityTime.
                return (EventTypes & MonitoringEventTypes.Uninitialised) == MonitoringEventTypes.Uninitialised || UsesEventLogDetection;
            }
        }

        /// <summary>
        /// Gets or sets the SnapshotInterval.
        /// </summary>
        [DisplayName("Snapshot Interval")]
        public double SnapshotInterval
        {
            get
            {
                return snapshotTimer.Interval;
            }

            set
            {
                snapshotTimer.Interval = value;
            }
        }

        /// <summary>
        /// Gets the List of <see cref="IMonitoringPlugin"/>.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IMonitoringPlugin> MonitorPlugins
        {
            get
            {
                return monitorPlugins;
            }
        }

        /// <summary>
        /// Gets the List of <see cref="IMonitoringPluginSystem"/>.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IMonitoringPluginSystem> SystemPlugins
        {
            get
            {
                return systemPlugins;
            }
        }

        /// <summary>
        /// Returns the ticks when the last event occured.
        /// </summary>
        [Browsable(false)]
        public long LastEventTicks
        {
            get
            {
                try
                {
                    // Max throws InvalidOperationException when the collection is empty, and
                    // enumeration throws it when the collection changes during the read. The retry
                    // takes a list copy first.
                    return eventArgsByType.Max(c => c.Value.Timestamp.Ticks);
                }
                catch (InvalidOperationException)
                {
                    var snapshots = eventArgsByType.ToList();
                    return snapshots.Max(c => c.Value.Timestamp.Ticks);
                }
            }
        }
        #endregion

        #endregion
        #region IXmlSerializable Members

        /// <summary>
        /// Requires <see cref="T:System.Xml.Serialization.XmlSerializerAssemblyAttribute" /> to be added to the class with what ever name you want the Serializer to be called.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" /> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" /> method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            // Null is the return value IXmlSerializable implementations are expected to give here.
            return null;
        }
        #endregion
    }
}
