/*
 * Keeps the running FileSystemMonitor objects in a dictionary keyed by Id, reads them from and
 * writes them to the monitoring settings XML file, and uses MEF to compose plugins into itself and
 * into each monitor. The constructor watches the settings file, with a Changed handler that calls
 * the supplied reload action. It also picks a plugin catalog that either takes any assembly or
 * only strong-named ones. Load disposes the current monitors, reads both settings files under a
 * static lock, puts each monitor back through Add, then starts CheckMembership on a long-running
 * task to set the USN journal and audit policy. Load and Save switch watcher events off while they
 * touch the file, and CheckAvailability polls every monitor in parallel to start or stop it as its
 * path appears or disappears.
 */
#define CODE_ANALYSIS

namespace SyroNor.DirectoryMonitor.Common
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using App.Messages;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Monitoring;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Utility;

    /// <summary>
    /// MonitorManager to manage <see cref="FileSystemMonitor"/>s.
    /// 
    /// Implements the <see cref="IDisposable" />
    /// 
    /// </summary>
    public sealed class MonitorManager : IDisposable
    {
        #region Fields

        #region Private Fields

        // this should not be readonly, since it gets shared between monitors, disposing it causes issues
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Read from cancelTokenSource once, in the constructor. It is passed to the
        /// CheckMembership task, so the Cancel in Dispose only keeps tasks that have not yet
        /// started from running.
        /// </summary>
        private readonly CancellationToken cancelToken;

        /// <summary>
        /// Static, so the lock around reading and writing the settings files is shared by every
        /// MonitorManager in the process, not just this instance.
        /// </summary>
        private static readonly object syncObject = new object();

        /// <summary>
        /// Holds "UI" when the process runs interactively and "Service" otherwise. It is passed
        /// into most log calls to tell the two hosts apart.
        /// </summary>
        private readonly string runMode;

        // Collection to store running monitors
        private readonly ConcurrentDictionary<Guid, FileSystemMonitor> monitors;

        /// <summary>
        /// Filled by SatisfyImportsOnce in the constructor. Until then, or when imports are
        /// skipped, it holds the empty list set in the constructor. Dispose sets it to null.
        /// </summary>
        [ImportMany(RequiredCreationPolicy = CreationPolicy.Shared)]
        private IEnumerable<IMonitoringPluginSystem> systemPlugins;

        private readonly PathHelper pathHelper;

        /// <summary>
        /// Watches only LastWrite changes of the one settings file. Dispose sets it to null, which
        /// is why every use checks for null first.
        /// </summary>
        private FileSystemWatcher monitoringSettingsFileWatcher;
        private CompositionContainer container;
        private ComposablePartCatalog catalog;
        /// <summary>
        /// Write time recorded after the last reload. The Changed handler compares against it so
        /// that several Changed events for one write cause one reload. It starts at MinValue, so
        /// the first real change reloads.
        /// </summary>
        private DateTime monitoringSettingsFileLastWrite = DateTime.MinValue;

        /// <summary>
        /// When true, no MEF imports are satisfied, neither for this manager nor for monitors added
        /// later. SystemPlugins then stays empty and no monitor is composed from the container.
        /// </summary>
        private readonly bool disableMefWhenMultipleInstancesPresent;

        #endregion Private Fields

        /// <summary>
        /// Optional action run by Refresh; it may be null.
        /// </summary>
        private readonly Action refresh;
        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the SyroNor.DirectoryMonitor.Common.MonitorManager class.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "TODO: Fix this when there is time.")]
        public MonitorManager(PathHelper pathHelper, Action reloadOnChange, Action refreshOnChange)
        {
            runMode = Environment.UserInteractive ? "UI" : "Service";
            monitors = new ConcurrentDictionary<Guid, FileSystemMonitor>();
            // Gives SystemPlugins an empty value before composition, so callers enumerate nothing
            // rather than null when imports are skipped.
            systemPlugins = new List<IMonitoringPluginSystem>();

            // The null check comes before any watcher, catalog or container is created, so a null
            // pathHelper throws without allocating them.
            if (pathHelper == null)
            {
                throw new ArgumentNullException("pathHelper");
            }

            cancelToken = cancelTokenSource.Token;
            refresh = refreshOnChange;

            this.pathHelper = pathHelper;


            // Splitting the path into a directory and a file-name filter makes the watcher report
            // only this one file. A new FileSystemWatcher does not raise events until
            // EnableRaisingEvents is set, which Load and Save do.
            this.monitoringSettingsFileWatcher = new FileSystemWatcher(Path.GetDirectoryName(pathHelper.MonitoringSettingsFile), Path.GetFileName(pathHelper.MonitoringSettingsFile));
            this.monitoringSettingsFileWatcher.NotifyFilter = NotifyFilters.LastWrite;
            if (reloadOnChange != null)
            {
                // Without reloadOnChange no handler is attached, and changes to the file are
                // ignored.
                monitoringSettingsFileWatcher.Changed += delegate
                    {
                        try
                        {
                            // Skips the event when the file's write time equals the one stored
                            // after the last reload. Example: one save that raises two Changed
                            // events; the first reloads and stores the time, the second finds the
                            // times equal and does nothing.
                            if (DateTime.Compare(monitoringSettingsFileLastWrite, File.GetLastWriteTime(this.pathHelper.MonitoringSettingsFile)) != 0)
                            {
                                if (monitoringSettingsFileWatcher != null)
                                {
                                    // Turns events off while reloadOnChange runs, so a reload that
                                    // rewrites the file does not call this handler again.
                                    monitoringSettingsFileWatcher.EnableRaisingEvents = false;
                                }

                                Log.Info("Monitors list had been changed, reloading monitors.", runMode);
                                reloadOnChange();

                                // Read after reloadOnChange returns, so a write made by the reload
                                // itself counts as already seen.
                                this.monitoringSettingsFileLastWrite = File.GetLastWriteTime(this.pathHelper.MonitoringSettingsFile);
                            }
                        }
                        finally
                        {
                            // Events are turned back on in finally, even when the times matched or
                            // the reload threw. The null check covers a Dispose that ran in the
                            // meantime.
                            if (monitoringSettingsFileWatcher != null)
                            {
                                monitoringSettingsFileWatcher.EnableRaisingEvents = true;
                            }
                        }
                    };
            }

            // Loads any *.dll from the plugins folder when CheckLicense passes or the entry
            // assembly is not signed with Constants.SyroNorKeyToken. Otherwise only assemblies
            // signed with that key are accepted.
            if (LicenseChecker.CheckLicense(PathHelper.UnlockKeysFile, 30) || !Constants.SyroNorKeyToken.SequenceEqual(Assembly.GetEntryAssembly().GetName().GetPublicKey()))
            {
                // Unrestricted branch: every *.dll in the plugins folder becomes a composable
                // part.
                catalog = new DirectoryCatalog(PathHelper.PluginsDirectory, "*.dll");
            }
            else
            {
                // Restricted branch: only DLLs signed with the key token are composed.
                catalog = new StrongNameCatalog(PathHelper.PluginsDirectory, "*.dll", new[] { Constants.SyroNorKeyToken.ToArray() });
            }

            // Two random numeric strings, one of eight digits and one of seven, built from
            // separate Random instances. They go into ValidateLicense below.
            string firstRand = new Random().Next(10000000, 100000000).ToString(CultureInfo.InvariantCulture);
            string secRand = new Random().Next(1000000, 10000000).ToString(CultureInfo.InvariantCulture);

            this.disableMefWhenMultipleInstancesPresent = LicenseChecker.ValidateLicense(firstRand, secRand, false);

            // Add and the constructor compose from this single container, so parts created with
            // Shared policy are shared between the manager and its monitors.
            container = new CompositionContainer(catalog);

            // Exports this pathHelper into the container, so plugin parts that import PathHelper
            // get this same instance.
            container.ComposeExportedValue(pathHelper);

            // Imports the system plugins into systemPlugins, as Add does for each monitor's plugins.
            if (!disableMefWhenMultipleInstancesPresent)
            {
                // SatisfyImportsOnce fills the ImportMany field one time and does not register
                // this object for later recomposition.
                AttributedModelServices.SatisfyImportsOnce(container, this);
            }
        }

        #endregion Constructors and Destructors

        #region Properties

        /// <summary>
        /// Gets the monitors.
        /// HINT: You could index by Guid id value to get specific monitor
        /// </summary>
        /// <value>The monitors.</value>
        public IEnumerable<FileSystemMonitor> Monitors
        {
            get
            {
                // ConcurrentDictionary.Values returns a copy taken at the time of the call. A
                // collection already handed out does not change after later Add or Remove calls.
                return this.monitors.Values;
            }
        }

        /// <summary>
        /// Gets the system plugins.
        /// </summary>
        /// <value>The system plugins.</value>
        public IEnumerable<IMonitoringPluginSystem> SystemPlugins
        {
            get
            {
                // Returns null after Dispose.
                return this.systemPlugins;
            }
        }

        public bool HasMonitors
        {
            get
            {
                // True when at least one monitor is held. It enumerates the dictionary instead of
                // reading a count.
                return monitors.Skip(0).Any();
            }
        }

        /// <summary>
        /// Releases all managed and unmanaged resources.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "cancelTokenSource", Justification = "Refuse to dispose the cancellation token source, just causes token checks to break.")]
        public void Dispose()
        {
            if (cancelTokenSource != null)
            {
                // Cancel stops CheckMembership tasks that have not started. Clearing the field
                // makes a second Dispose skip this step.
                cancelTokenSource.Cancel();
                cancelTokenSource = null;
            }

            if (monitoringSettingsFileWatcher != null)
            {
                monitoringSettingsFileWatcher.Dispose();
                monitoringSettingsFileWatcher = null;
            }

            if (catalog != null)
            {
                catalog.Dispose();
                catalog = null;
            }

            if (container != null)
            {
                container.Dispose();
                container = null;
            }

            // Monitors get Dispose(true), the same flag Remove passes for a user-requested
            // removal. The reload in Load passes false.
            foreach (var monitor in this.monitors.Values.Where(m => m != null))
            {
                monitor.Dispose(true);
            }

            monitors.Clear();

            if (systemPlugins != null)
            {
                // Only plugins that implement IDisposable are disposed. The field is then set to
                // null, so SystemPlugins returns null after Dispose.
                foreach (var plugin in systemPlugins)
                {
                    var dispose = plugin as IDisposable;
                    if (dispose != null)
                    {
                        dispose.Dispose();
                    }
                }

                systemPlugins = null;
            }

            // Called last, after all monitors and plugins have been disposed.
            EventLogUserDetection.Shutdown();
        }

        /// <summary>
        /// Loads monitors.
        /// </summary>
        public IEnumerable<FileSystemMonitor> Load()
        {
            // Same as Load with no handlers, so the loaded monitors get no event subscriptions
            // from this manager.
            return Load(null, null);
        }

        /// <summary>
        /// Loads monitors.
        /// </summary>
        /// <param name="monitoringEventHandler">The monitoring event handler method that will be invoked on a MonitoringEvent event for a new monitor</param>
        /// <param name="pluginErrorHandler">The plugin error handler method that will be invoked on a PluginError event for a new monitor</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "None")]
        public IEnumerable<FileSystemMonitor> Load(EventHandler<MonitoringEventArgs> monitoringEventHandler, EventHandler<PluginErrorEventArgs> pluginErrorHandler)
        {
            // do not raise events while loading settings, tends to raise some weirdies
            if (monitoringSettingsFileWatcher != null)
            {
                monitoringSettingsFileWatcher.EnableRaisingEvents = false;
            }

            // dispose any currently allocated monitors
            foreach (var monitor in monitors.Values)
            {
                // Each current monitor is stopped with its own Disabled flag, then disposed with
                // false. The new instances are built from the file, not reused from these objects.
                monitor.StopMonitoring(monitor.Disabled);
                monitor.Dispose(false);
            }

            monitors.Clear();

            var mSettingsFile = this.pathHelper.MonitoringSettingsFile;
            var pSettingsFile = this.pathHelper.ExternalPluginSettingsFile;
            // When the settings file is missing, no monitor is loaded, no CheckMembership task
            // starts, and the empty collection is returned.
            if (File.Exists(mSettingsFile))
            {
                // lock both... it can be edited at this state only outside
                lock (MonitorManager.syncObject)
                {
                    // A timed-out wait only logs a warning; the read below happens anyway.
                    if (!FileLockHelper.WaitForFileLock(mSettingsFile, 30))
                    {
                        Log.Warn("Monitors settings file timed out while waiting for locks to release so attempting to gain access to it anyway: {0} {1}", this.runMode, mSettingsFile);
                    }

                    // Deserializes the whole file text into a list of monitors.
                    IEnumerable<FileSystemMonitor> monitorList = XmlSerializerHelper.FromXml<FileSystemMonitor>(File.ReadAllText(mSettingsFile));

                    if (!FileLockHelper.WaitForFileLock(pSettingsFile, 30))
                    {
                        Log.Warn("Plugin settings file timed out while waiting for locks to release so attempting to gain access to it anyway: {0} {1}", this.runMode, pSettingsFile);
                    }

                    // The plugin settings file is read once, and its text is shared by every
                    // plugin of every monitor below.
                    string text = File.ReadAllText(pSettingsFile);

                    if (monitorList != null)
                    {
                        foreach (var monitor in monitorList)
                        {
                            // Add runs before the plugin settings load, so imports composed into
                            // the monitor by Add are in place first. Add also fills a blank
                            // snapshot file or settings directory.
                            Add(monitor, monitoringEventHandler, pluginErrorHandler);

                            foreach (var plugin in monitor.MonitorPlugins)
                            {
                                try
                                {
                                    // Each plugin's settings are picked out of the shared text by
                                    // its plugin name, with an empty dictionary passed as the
                                    // second argument.
                                    monitor.LoadPluginSettings(plugin.PluginName, new Dictionary<string, object>(), XmlSerializerHelper.SettingsFromXml(plugin.PluginName, text));
                                }
                                catch (FileLoadException fex)
                                {
                                    // Logged and skipped, so the remaining plugins still load.
                                    Log.Error(fex, "Plugin settings file could not be accessed on disk by the service. {0} {1}", this.runMode, plugin.PluginName);
                                }
                                catch (DirectoryNotFoundException ex)
                                {
                                    Log.Error(ex, "Plugin settings file was missing from disk, deleting it and recreating the necessary files as default state once the service is restarted. {0} {1}", this.runMode, pSettingsFile);
                                    // The file is deleted and CreateFiles is called, but the
                                    // remaining plugins in the loop still parse the text read
                                    // earlier.
                                    File.Delete(pSettingsFile);
                                    pathHelper.CreateFiles();
                                }
                            }
                        }
                    }
                }

                // Started outside the lock, on a long-running thread, so Load does not wait for
                // the external tools CheckMembership runs. A new task starts on every Load that
                // finds the settings file.
                Task.Factory.StartNew(CheckMembership, cancelToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);

                // Skip(0).Count() counts by enumerating the dictionary.
                Log.Info("Number of monitors loaded: {0} {1}", runMode, monitors.Skip(0).Count());
            }

            // reenable events after we are done reading settings
            if (monitoringSettingsFileWatcher != null)
            {
                try
                {
                    // Turning the watcher on throws FileNotFoundException when the watched
                    // directory does not exist; that case is logged instead of propagated.
                    monitoringSettingsFileWatcher.EnableRaisingEvents = true;
                }
                catch (FileNotFoundException ex)
                {
                    Log.Error(ex, "Monitor settings file was generated so it should still resolve even if the service was restared");
                }
            }

            // Returns the monitors as they stand after loading; the collection is empty when the
            // file was missing or held none.
            return monitors.Values ?? new List<FileSystemMonitor>();
        }

        public void Refresh()
        {
            // Does nothing when no refresh action was given to the constructor.
            if(refresh != null)
            {
                refresh();
            }
        }

        /// <summary>
        /// Saves this MonitorManager.Monitors.
        /// </summary>
        public void Save()
        {
            if (this.monitoringSettingsFileWatcher != null)
            {
                // Events go off first, so this manager's own write does not make the watcher call
                // the reload action.
                this.monitoringSettingsFileWatcher.EnableRaisingEvents = false;
            }

            // Uses the same static lock as the read in Load. If the file-lock wait fails, nothing
            // is written at all, whereas Load reads anyway.
            lock (MonitorManager.syncObject)
            {
                // ReSharper disable AccessToModifiedClosure
                if (FileLockHelper.WaitForFileLock(this.pathHelper.MonitoringSettingsFile, 30))
                {
                    string serialized = XmlSerializerHelper.ToXml(monitors.Values.ToList());

                    // An empty serialization leaves the existing file as it is.
                    if (!string.IsNullOrEmpty(serialized))
                    {
                        // Creates the settings directory when it is missing, so WriteAllText has a
                        // folder to write into.
                        Directory.CreateDirectory(Path.GetDirectoryName(this.pathHelper.MonitoringSettingsFile));
                        File.WriteAllText(this.pathHelper.MonitoringSettingsFile, serialized);
                    }
                }

                // ReSharper restore AccessToModifiedClosure
            }

            if (this.monitoringSettingsFileWatcher != null)
            {
                try
                {
                    // Same handling as in Load: a missing watched directory is logged, not thrown.
                    this.monitoringSettingsFileWatcher.EnableRaisingEvents = true;
                }
                catch (FileNotFoundException ex)
                {
                    Log.Error(ex, "Monitor settings file was generated so it should still resolve even if the service was restared");
                }
            }
        }

        /// <summary>
        /// Adds the specified monitor.
        /// </summary>
        /// <param name="monitor">The monitor.</param>
        public FileSystemMonitor Add(FileSystemMonitor monitor)
        {
            return Add(monitor, null, null);
        }

        /// <summary>
        /// Adds the specified monitor.
        /// </summary>
        /// <param name="monitor">The monitor.</param>
        /// <param name="monitoringEventHandler">The monitoring event handler method that will be invoked on a MonitoringEvent event</param>
        /// <param name="pluginErrorHandler">The plugin error handler method that will be invoked on a PluginError event</param>
        public FileSystemMonitor Add(FileSystemMonitor monitor, EventHandler<MonitoringEventArgs> monitoringEventHandler, EventHandler<PluginErrorEventArgs> pluginErrorHandler)
        {
            // A null monitor is returned as null and never stored.
            if (monitor != null)
            {
                if (pluginErrorHandler != null)
                {
                    // Handlers are attached before composition and before the insert, so they are
                    // in place as soon as the monitor is reachable through Monitors.
                    monitor.PluginError += pluginErrorHandler;
                }

                if (monitoringEventHandler != null)
                {
                    monitor.MonitoringEvent += monitoringEventHandler;
                }

                // The container is null after Dispose; then, or when MEF is turned off, the
                // monitor is stored without composition.
                if (container != null && !disableMefWhenMultipleInstancesPresent)
                {
                    // just one: loads the destination plugins and anything you might want
                    AttributedModelServices.SatisfyImportsOnce(container, monitor);
                }

                if (string.IsNullOrWhiteSpace(monitor.SnapshotFile))
                {
                    // Example: a monitor with no snapshot file gets SnapshotDirectory\<new
                    // guid>.dbsnap, so each such monitor gets a file name of its own.
                    monitor.SnapshotFile = Path.Combine(pathHelper.SnapshotDirectory, string.Format(CultureInfo.CurrentCulture, "{0}.dbsnap", Guid.NewGuid()));
                }

                if (string.IsNullOrWhiteSpace(monitor.SettingsDirectory))
                {
                    monitor.SettingsDirectory = pathHelper.SettingsDirectory;
                }

                // A monitor already stored under the same Id is removed and disposed with false
                // first, so adding a monitor with an existing Id replaces the old one.
                Remove(monitor.Id, false);

                // If TryAdd still fails, for instance because another thread stored the same Id
                // after the Remove above, an InvalidOperationException naming the monitor's path
                // is thrown.
                if (!monitors.TryAdd(monitor.Id, monitor))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "A monitor of the path '{0}' exists already.", monitor.PathToMonitor));
                }
            }

            return monitor;
        }

        /// <summary>
        /// Adds a monitor create from a path.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <returns>The added monitor.</returns>
        public FileSystemMonitor Add(string directory)
        {
            return Add(directory, null, null);
        }

        /// <summary>
        /// Adds a monitor from a path.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="monitoringEventHandler">The monitoring event handler method that will be invoked on a MonitoringEvent event</param>
        /// <param name="pluginErrorHandler">The plugin error handler method that will be invoked on a PluginError event</param>
        /// <returns>The added monitor.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Added to a collection which is disposed later. Failing this it will dispose right here.")]
        public FileSystemMonitor Add(string directory, EventHandler<MonitoringEventArgs> monitoringEventHandler, EventHandler<PluginErrorEventArgs> pluginErrorHandler)
        {
            // The new monitor's Id and defaults come from the FileSystemMonitor constructor.
            var monitor = new FileSystemMonitor(directory);

            try
            {
                return Add(monitor, monitoringEventHandler, pluginErrorHandler);
            }
            catch (Exception)
            {
                // When Add throws, the monitor created here is disposed before the exception is
                // rethrown, so the failed call leaves no monitor of its own allocated.
                monitor.Dispose(false);
                throw;
            }
        }

        /// <summary>
        /// Removes the specified directory.
        /// </summary>
        /// <param name="directoryId">The directory id.</param>
        /// <param name="removeRequestedByUser">if set to <c>true</c> [remove requested by user].</param>
        public bool Remove(Guid directoryId, bool removeRequestedByUser)
        {
            // Guid.Empty is never looked up and returns false.
            if (directoryId != Guid.Empty)
            {
                if (this.monitors.ContainsKey(directoryId))
                {
                    FileSystemMonitor directoryDef;
                    // ContainsKey is only a pre-check; TryRemove decides. If another thread
                    // removed the Id in between, the method returns false.
                    if (this.monitors.TryRemove(directoryId, out directoryDef))
                    {
                        // Disposed with the caller's flag: Add passes false when it replaces a
                        // monitor, and a user's removal passes true.
                        directoryDef.Dispose(removeRequestedByUser);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the path from id.
        /// </summary>
        /// <param name="directoryId">The directory id.</param>
        /// <returns>Monitoring path</returns>
        public string GetDirectoryPathFromId(Guid directoryId)
        {
            // Searches Monitors one by one rather than indexing the dictionary. Returns the empty
            // string when no monitor has this Id.
            var directoryDef = Monitors.FirstOrDefault(m => m.Id.Equals(directoryId));
            if (directoryDef != null)
            {
                return directoryDef.PathToMonitor;
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks the availability of monitors.
        /// </summary>
        public void CheckAvailability()
        {
            // Runs CheckMonitorsAvailable on thread-pool threads, so several monitors are checked
            // at the same time.
            Parallel.ForEach(this.monitors.Select(m => m.Value), CheckMonitorsAvailable);
        }
        #endregion Public Methods

        #region Non-Public Methods

        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AuditPol", Justification = "Name of an executable.")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "FSUtil", Justification = "Name of an executable.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Will be much easier when XP/2003 are phased out.")]
        private void CheckMembership()
        {
            // Does nothing unless the process is elevated.
            if (UacHelper.IsProcessElevated())
            {
                string result = string.Empty;
                // FSUtil runs once for all monitors, and only when at least one local monitor uses
                // snapshots.
                if (Monitors.Any(m => m.EventTypes.HasFlag(MonitoringEventTypes.Snapshot) && DnsHelper.IsLocalMachine(m.MachineName)))
                {
                    Log.Info("Update USN-Journal for all monitors to enable snapshot usage: {0}", runMode);
                    ExternalProcessHelper.FSUtil(out result);
                    if (!string.IsNullOrEmpty(result))
                    {
                        Log.Info(result);
                    }

                    // Cleared so the FSUtil output is not logged again at the end.
                    result = string.Empty;
                }

                // Each run either turns the audit policy on, when any local monitor includes the
                // event user, or restores it to defaults.
                if (Monitors.Any(m => m.IncludeEventUser && DnsHelper.IsLocalMachine(m.MachineName)))
                {
                    Log.Info("Update audit policy for all monitors to enable events: {0}", runMode);
                    // Windows versions below major version 6 use AuditPolResKit; 6 and above use
                    // AuditPol.
                    if (Environment.OSVersion.Version.Major < 6)
                    {
                        if (ExternalProcessHelper.AuditPolResKit(true, null, null, null, out result) == false)
                        {
                            Log.Error("Could not setup audit policy ({0}): {1}", runMode, result);
                            // An error's output is cleared after being logged, so the final Info
                            // log does not repeat it.
                            result = string.Empty;
                        }
                    }
                    else
                    {
                        if (ExternalProcessHelper.AuditPol(true, out result) == false)
                        {
                            Log.Error("Could not setup audit policy ({0}): {1}", runMode, Environment.OSVersion.VersionString, result);
                            result = string.Empty;
                        }
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        Log.Info(result);
                    }

                    result = string.Empty;

                    // Get all machines that needs this done
                    foreach (var m in this.Monitors.Where(m => m.IncludeEventUser && m.PathToMonitor.StartsWith(string.Concat(Path.DirectorySeparatorChar.ToString(), Path.DirectorySeparatorChar.ToString()), StringComparison.Ordinal)).DistinctBy(m => m.MachineName))
                    {
                        if (!DnsHelper.IsLocalMachine(m.MachineName))
                        {
                            Log.Info("Configuring audit settings on a remote host...: {0} {1}", runMode, m.MachineName);
                            // Uses that monitor's UserName and Password to turn on auditing on the
                            // remote host.
                            if (ExternalProcessHelper.AuditPolResKit(true, m.MachineName, m.UserName, m.Password, out result) == false)
                            {
                                Log.Error("Could not setup audit policy ({0}) for machine '{1}': {2}", runMode, m.MachineName, result);
                                // Each pass overwrites result, so only the last remote host's
                                // successful output can reach the final log below.
                                result = string.Empty;
                            }
                        }
                    }
                }
                else
                {
                    Log.Info("Restore the audit policy for all monitors to defaults: {0}", runMode);
                    if (Environment.OSVersion.Version.Major < 6)
                    {
                        if (ExternalProcessHelper.AuditPolResKit(false, null, null, null, out result) == false)
                        {
                            Log.Error("Could not restore audit policy ({0}): {1}", runMode, result);
                            result = string.Empty;
                        }
                    }
                    else
                    {
                        if (ExternalProcessHelper.AuditPol(false, out result) == false)
                        {
                            Log.Error("Could not restore audit policy ({0}): {1}", runMode, Environment.OSVersion.VersionString, result);
                            result = string.Empty;
                        }
                    }
                }

                // Logs any output still left in result by the branch that ran.
                if (!string.IsNullOrEmpty(result))
                {
                    Log.Info(result);
                }
            }
        }

        private void CheckMonitorsAvailable(FileSystemMonitor monitor)
        {
            // Paused and disabled monitors are left untouched.
            if (!monitor.Paused)
            {
                if (!monitor.Disabled)
                {
                    // Acts only when more than one second has passed since the monitor's last
                    // event; LastEventTicks is read as DateTime ticks. Example: a last event 0.5 s
                    // ago skips the monitor this round.
                    if (DateTime.Now - new DateTime(monitor.LastEventTicks) > TimeSpan.FromSeconds(1))
                    {
                        // Checks the path with both AlphaFS and System.IO; a true from either
                        // counts as available.
                        if (Alphaleonis.Win32.Filesystem.Directory.Exists(monitor.PathToMonitor) || Directory.Exists(monitor.PathToMonitor))
                        {
                            // exists and need to be enabled
                            if (!monitor.Enabled)
                            {
                                // Logs only when StartMonitoring reports success.
                                if (monitor.StartMonitoring())
                                {
                                    Log.Info("Path comes available again, restart the monitor: {0} {1}", runMode, monitor.PathToMonitor);
                                }
                            }
                        }
                        else
                        {
                            // missing and needs to be disabled
                            if (monitor.Enabled) 
                            {
                                // monitor.Disabled is false here because of the outer check, so
                                // the stop is passed false.
                                if (monitor.StopMonitoring(monitor.Disabled))
                                {
                                    Log.Info("Path is no longer available, stopping the monitor: {0} {1}", runMode, monitor.PathToMonitor);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
