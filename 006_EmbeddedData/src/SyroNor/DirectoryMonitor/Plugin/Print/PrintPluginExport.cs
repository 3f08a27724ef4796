/*
 * Queues the paths of files named by directory-monitoring events and prints them in the
 * background, one file per timer tick, through the shell's Print or PrintTo verb or else the print
 * command stored in the registry. HandleEvent adds each path that is not a deletion to a
 * concurrent queue and rewrites a per-directory queue file, so pending work survives a restart.
 * LoadSettings reads that file back when the in-memory queue is empty. Two timers started in the
 * constructor drive the work: one dequeues and prints, and the other reprints the paths stored as
 * marker files in the failure directory. Both timer handlers return at once until LoadSettings has
 * enabled the plugin.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Print
{
    using SyroNor.Core.Logging;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.DirectoryMonitor.Common;
    using SyroNor.Utility;
    using Microsoft.Win32;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Timers;

    /// <summary>
    /// Because the creation policy is NonShared, each import gets its own instance with its own
    /// queue, settings and timers.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class PrintPluginExport : IMonitoringPlugin, IDisposable
    {
        /// <summary>
        /// Lets only one thread at a time write the queue file, since HandleEvent and the print
        /// timer's thread both call SaveEventsToQueueFile.
        /// </summary>
        private readonly object fileLock;
        /// <summary>
        /// Holds the full paths that are waiting to be printed, in arrival order, and is mirrored
        /// line by line in print_data_file.txt.
        /// </summary>
        private readonly ConcurrentQueue<string> printFileQueue;
        /// <summary>
        /// Keys are compared without regard to case, so "Enabled" and "enabled" count as the same
        /// setting.
        /// </summary>
        private readonly IDictionary<string, object> settings;
        private readonly PathHelper paths;
        /// <summary>
        /// Taken from the source when the object is built, so it stays readable after Dispose sets
        /// the source to null, and the handlers can still see that it was cancelled.
        /// </summary>
        private readonly CancellationToken cancelToken;
        private CancellationTokenSource cancelTokenSource;
        private System.Timers.Timer printTimer;
        private System.Timers.Timer retryTimer;
        /// <summary>
        /// Stays Guid.Empty until LoadSettings runs. Its text form names the subfolder under both
        /// the queue directory and the failure directory.
        /// </summary>
        private Guid id;
        /// <summary>
        /// Set to true only when the settings ask for it and the license check passes.
        /// </summary>
        private bool enabled;
        /// <summary>
        /// An empty name selects the Print verb or command (the default printer), and any other
        /// name selects PrintTo.
        /// </summary>
        private string printerName;

        /// <summary>
        /// MEF passes the PathHelper in, and chaining to the parameterless constructor builds the
        /// queue, the settings and the timers before paths is assigned.
        /// </summary>
        [ImportingConstructor]
        public PrintPluginExport(PathHelper pathHelper)
            : this()
        {
            this.paths = pathHelper;
        }

        public PrintPluginExport()
        {
            this.fileLock = new object();
            this.printFileQueue = new ConcurrentQueue<string>();
            this.settings = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            this.cancelTokenSource = new CancellationTokenSource();
            this.id = Guid.Empty;
            this.printerName = string.Empty;
            this.cancelToken = cancelTokenSource.Token;

            try
            {
                // The first retry pass runs five seconds after construction, and RetryPrinting
                // then lengthens the interval to five minutes.
                this.retryTimer = new System.Timers.Timer();
                this.retryTimer.Interval = 5000.0;
                this.retryTimer.AutoReset = true;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so both handlers can
                // run at the same time as HandleEvent.
                this.retryTimer.Elapsed += (s, e) => { this.RetryPrinting(); };
                this.retryTimer.Start();

                // Each tick prints at most one file, so 12 queued files take about a minute to
                // print, not counting the time spent waiting on print processes.
                this.printTimer = new System.Timers.Timer();
                this.printTimer.Interval = 5000.0;
                this.printTimer.AutoReset = true;
                this.printTimer.Elapsed += (s, e) => { this.PrintTimerTick(); };
                this.printTimer.Start();
            }
            catch (Exception)
            {
                // If creating or starting a timer throws, any timer already built is disposed
                // before the exception is rethrown, so no timer is left running for an object that
                // was never finished.
                if (this.printTimer != null)
                {
                    this.printTimer.Dispose();
                    this.printTimer = null;
                }

                if (this.retryTimer != null)
                {
                    this.retryTimer.Dispose();
                    this.retryTimer = null;
                }

                throw;
            }
        }

        public string DisplayName
        {
            get { return Properties.Resources.PLUGIN_NAME.Trim(); }
        }

        public bool Enabled
        {
            get { return this.enabled; }
        }

        public string PluginName
        {
            get { return "DirectoryMonitor.Plugin.Print"; }
        }

        public int FeatureId
        {
            // Passed, together with PluginName, to the license check in LoadSettings.
            get { return 5; }
        }

        /// <summary>
        /// Does nothing for a null event, while disabled, or after cancellation. Any event other
        /// than Deleted enqueues its path, even if the path is already queued, so a file changed
        /// twice is printed twice.
        /// </summary>
        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            if (eventDetail != null)
            {
                if (this.enabled)
                {
                    if (!this.cancelToken.IsCancellationRequested && eventDetail.EventType != MonitoringEventTypes.Deleted)
                    {
                        this.printFileQueue.Enqueue(eventDetail.FullPath);
                        // Rewrites the whole queue file straight after each enqueue, so the file
                        // on disk matches the queue.
                        this.SaveEventsToQueueFile();
                    }
                }
            }
        }

        /// <summary>
        /// When the settings are null or empty, only id changes. Otherwise the steps run in this
        /// order: license check, enabled flag, printer name, restoring the saved queue, copying the
        /// settings, and setting up the failure directory.
        /// </summary>
        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            this.id = directoryId;

            if (pluginSettings != null && pluginSettings.Count > 0)
            {
                bool valid = LicenseChecker.VerifyLicenseFile(SyroNor.DirectoryMonitor.Common.PathHelper.UnlockKeysFile, this.PluginName, this.FeatureId);

                this.enabled = pluginSettings.GetSetting("Enabled", false) && valid;
                // Warns only when printing was asked for but the license check failed.
                if (!valid && pluginSettings.GetSetting("Enabled", false))
                {
                    Log.Warn("{0} is not licensed: printing stays off for WatchDirectory {1}.", this.PluginName, this.id);
                }
                this.printerName = pluginSettings.GetSetting("PrinterName", string.Empty);

                // Restores from the file only into an empty queue, so calling LoadSettings again
                // does not add entries twice.
                if (this.printFileQueue.IsEmpty)
                {
                    try
                    {
                        string filePath = System.IO.Path.Combine(this.paths.QueueDirectory, this.id.ToString(), "print_data_file.txt");

                        if (System.IO.File.Exists(filePath))
                        {
                            // Every line becomes a queue entry, blank lines included. A blank
                            // entry later fails the File.Exists check in PrintFile and is logged
                            // as not found.
                            if (this.enabled)
                            {
                                Log.Info("Loading events from '{0}'...", filePath);

                                var lines = System.IO.File.ReadAllLines(filePath);
                                var count = lines.Length;
                                for (int i = 0; i < count; i += 1)
                                {
                                    var item = lines[i];
                                    this.printFileQueue.Enqueue(item);
                                }

                                Log.Info("Events loaded.  {0} events in the queue.", this.printFileQueue.Count);
                            }
                            else if (valid)
                            {
                                // Licensed but turned off, so the saved queue is thrown away. When
                                // the license check fails, the file is kept so the pending work
                                // survives until a valid license is present.
                                System.IO.File.Delete(filePath);
                            }
                        }
                    }
                    catch (IOException ioex)
                    {
                        Log.Error(ioex, "IO Exception.  Failed to {0} load print events for WatchDirectory {1}", enabled ? "delete" : "configure", id);
                    }
                }

                // Because keys ignore case, two incoming keys that differ only in case are treated
                // as duplicates, and only the first value is kept.
                this.settings.Clear();
                foreach (KeyValuePair<string, object> setting in pluginSettings)
                {
                    if (!this.settings.ContainsKey(setting.Key))
                    {
                        this.settings[setting.Key] = setting.Value;
                    }
                    else
                    {
                        Log.Warn("{0} plugin setting '{1}' is already defined with a value of '{2}'.  Ignoring New Setting Value '{3}'", this.PluginName, setting.Key, setting.Value, this.settings[setting.Key]);
                    }
                }

                // Without a licence the saved queue and the files waiting for a retry are kept.
                if (valid)
                {
                    // ConfigureFailureDirectory either clears out or creates this directory's
                    // failure folder, depending on enabled.
                    this.ConfigureFailureDirectory();
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so changes made by the caller show up in
        /// this object.
        /// </summary>
        public IDictionary<string, object> GetSettings()
        {
            return settings;
        }

        /// <summary>
        /// Stopping the timers halts both new print ticks and new retry passes. A handler that is
        /// already running is not interrupted.
        /// </summary>
        public void PauseProcessing()
        {
            if (this.printTimer != null)
            {
                this.printTimer.Stop();
            }

            if (this.retryTimer != null)
            {
                this.retryTimer.Stop();
            }
        }

        public void ResumeProcessing()
        {
            if (this.printTimer != null)
            {
                this.printTimer.Start();
            }

            if (this.retryTimer != null)
            {
                this.retryTimer.Start();
            }
        }

        /// <summary>
        /// Cancels first, so handlers that are running skip their remaining work and do not restart
        /// their timers, then disposes both timers. Clearing enabled makes later HandleEvent calls
        /// do nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.cancelTokenSource != null)
            {
                this.cancelTokenSource.Cancel();
                // The source is dropped without being disposed. The cancelToken field still holds
                // the cancelled token.
                this.cancelTokenSource = null;
            }

            if (this.printTimer != null)
            {
                this.printTimer.Dispose();
                this.printTimer = null;
            }

            if (this.retryTimer != null)
            {
                this.retryTimer.Dispose();
                this.retryTimer = null;
            }

            this.enabled = false;
        }

        /// <summary>
        /// Takes one path from the queue and prints it. PrintFile returns false only when the file
        /// does not exist, and in that case the queue file is not rewritten here, so the dequeued
        /// path stays in it until the next save.
        /// </summary>
        private void PrintTimerTick()
        {
            if (!this.enabled)
            {
                return;
            }

            try
            {
                if (!this.printFileQueue.IsEmpty)
                {
                    string file;
                    if (!this.cancelToken.IsCancellationRequested)
                    {
                        if (this.printFileQueue.TryDequeue(out file))
                        {
                            // A file that can't be printed goes to the failure directory for a retry.
                            bool success = this.PrintFile(file, this.printerName, false);

                            if (success)
                            {
                                // A true result also covers a file that failed and was written to
                                // the failure directory. Either way the path leaves the queue
                                // file, and the retry timer now owns it.
                                this.SaveEventsToQueueFile();
                            }
                        }
                    }

                    Log.Debug("Processed print event.  {0} events remaining in the queue.", this.printFileQueue.Count);
                }
                else
                {
                    Log.Trace("WatchDirectory Processing Print Queue: Nothing to do...");
                }
            }
            finally
            {
                // Restarts the timer only while the plugin is still enabled and not cancelled.
                // printTimer is null after Dispose.
                if (this.printTimer != null && this.enabled)
                {
                    if (!this.cancelToken.IsCancellationRequested)
                    {
                        this.printTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Tries the shell verb first, then the registry command. It returns false only when the
        /// file is missing. Every other outcome returns true unless throwExceptions lets an
        /// exception escape. A Win32Exception from the shell verb does not end the method: control
        /// falls through to the registry path.
        /// </summary>
        public bool PrintFile(string file, string printer, bool throwExceptions)
        {
            if (!System.IO.File.Exists(file))
            {
                Log.Info("Can't Print.  File not found '{0}'", file);
                return false;
            }

            // UseShellExecute with the file itself as the target lets Verbs list the verbs
            // registered for its file type.
            ProcessStartInfo info = new ProcessStartInfo(file)
                                        {
                                            CreateNoWindow = false,
                                            UseShellExecute = true,
                                            WindowStyle = ProcessWindowStyle.Hidden
                                        };

            bool foundPrintTo = info.Verbs.Any(v => v.Equals("PrintTo", StringComparison.OrdinalIgnoreCase));
            bool foundPrint = info.Verbs.Any(v => v.Equals("Print", StringComparison.OrdinalIgnoreCase));

            // With no printer named, only Print is tried; with a printer named, only PrintTo is
            // tried. When the matching verb is not registered, the code goes straight to the
            // registry command.
            if (string.IsNullOrWhiteSpace(printer))
            {
                if (foundPrint)
                {
                    Log.Debug("Printing using the print command name on '{0}'.", file);
                    info.Verb = "Print";

                    using (Process process = new Process())
                    {
                        process.StartInfo = info;

                        try
                        {
                            bool success = process.Start();

                            // Waits five seconds, then asks the main window to close and waits two
                            // more seconds, and kills the process if it is still running. So a
                            // stuck print application costs about seven seconds.
                            if (!process.WaitForExit(5000))
                            {
                                if (!process.HasExited)
                                {
                                    if (process.CloseMainWindow())
                                    {
                                        if (!process.WaitForExit(2000))
                                        {
                                            process.Kill();
                                        }
                                    }
                                    else
                                    {
                                        process.Kill();
                                    }
                                }
                            }

                            // Returns as soon as the process starts, whatever its exit code, so a
                            // successful start counts as printed.
                            return success;
                        }
                        catch (Win32Exception win32Ex)
                        {
                            Log.Warn(win32Ex, "Exception trying to print using the raw printer name on '{0}'", file);
                        }
                    }
                }
            }
            else if (foundPrintTo)
            {
                Log.Debug("Printing using the print-to command name on '{0}'.", file);
                info.Verb = "PrintTo";
                // The printer name is quoted so that names containing spaces reach the PrintTo
                // verb as one argument.
                info.Arguments = string.Concat("\"", printer, "\"");

                using (Process process = new Process())
                {
                    process.StartInfo = info;

                    try
                    {
                        bool success = process.Start();

                        if (!process.WaitForExit(5000))
                        {
                            if (!process.HasExited)
                            {
                                if (process.CloseMainWindow())
                                {
                                    if (!process.WaitForExit(2000))
                                    {
                                        process.Kill();
                                    }
                                }
                                else
                                {
                                    process.Kill();
                                }
                            }
                        }

                        return success;
                    }
                    catch (Win32Exception win32Ex)
                    {
                        Log.Warn(win32Ex, "Exception trying to print using the raw printer name on '{0}'", file);
                    }
                }
            }

            // Load Print Commands          
            string command = GetPrintCommandFromRegistry(file, printer);

            // When the command has no %1, the error is logged and, if throwExceptions is set,
            // thrown. Otherwise execution continues and runs the command without the file name; an
            // empty command also takes this branch.
            if (command.IndexOf("%1", StringComparison.Ordinal) == -1)
            {
                if (foundPrint || foundPrintTo)
                {
                    Log.Error("No printing method found for file '{0}' on file type '{1}'.  Expected print command {2} to include '%1'.", file, System.IO.Path.GetExtension(file).ToUpperInvariant(), string.IsNullOrEmpty(command) ? "(not defined)" : command);
                }
                else
                {
                    Log.Error("No printing method found for file '{0}' on file type '{1}'.  Expected print command {2} to include '%1'.", file, System.IO.Path.GetExtension(file).ToUpperInvariant(), string.IsNullOrEmpty(command) ? "(not defined)" : command);
                }

                if (throwExceptions)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ERROR_PRINTING_NOT_AVAILABLE, System.IO.Path.GetExtension(file)));
                }
            }

            // Set Filename
            command = command.Replace("\"%1\"", "%1").Replace("%1", string.Concat("\"", file, "\""));

            // Example: the command "C:\App\app.exe" /p "%1" %* becomes "C:\App\app.exe" /p
            // "C:\d\a.pdf" with a trailing space, because the quoted %1 is first unquoted and then
            // replaced with the quoted file path.
            command = command.Replace("%*", string.Empty);

            // When a printer is named but the command takes no %2, the error is logged or thrown,
            // and otherwise the command still runs, printing to the application's default printer.
            if (command.IndexOf("%2", StringComparison.Ordinal) == -1)
            {
                if (!string.IsNullOrWhiteSpace(printer))
                {
                    Log.Error("No printing (printer name) method found for file '{0}' on file type '{1}'.  Expected print command '{2}' without '%2'", file, System.IO.Path.GetExtension(file).ToUpperInvariant(), command);

                    if (throwExceptions)
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ERROR_PRINTER_NOT_ALLOWED, System.IO.Path.GetExtension(file).ToUpperInvariant()));
                    }
                }
            }
            else
            {
                // The printer name replaces %2 in quotes, the same way the file name replaced %1.
                command = command.Replace("\"%2\"", "%2").Replace("%2", string.Concat("\"", printer, "\""));
                command = command.Replace("%*", string.Empty);
            }

            // Remove other options
            command = command.Replace(" /O", string.Empty);
            // Each switch is removed only when it follows a space and matches this exact case. The
            // earlier example then becomes "C:\App\app.exe" "C:\d\a.pdf" with a trailing space.
            command = command.Replace(" /N", string.Empty);
            command = command.Replace(" /p", string.Empty);
            command = command.Replace(" /t", string.Empty);

            try
            {
                // Get file and argument
                string applicationPath = string.Empty;
                string applicationArguments = string.Empty;

                // For a quoted executable, the opening quote is dropped and the arguments start
                // two characters after the closing quote, skipping the quote and one space. In the
                // example, the path is C:\App\app.exe and the arguments are "C:\d\a.pdf".
                if (command.StartsWith("\"", StringComparison.Ordinal))
                {
                    applicationPath = command.Substring(1);
                    applicationArguments = applicationPath.Substring(applicationPath.IndexOf('"') + 2);
                    applicationPath = applicationPath.Substring(0, applicationPath.IndexOf('"'));
                }
                else
                {
                    // An unquoted command is split at its first space. With no space, IndexOf
                    // returns -1, Substring throws, and the whole command becomes the executable
                    // with no arguments.
                    try
                    {
                        applicationPath = command.Substring(0, command.IndexOf(' '));
                        applicationArguments = command.Substring(command.IndexOf(' ') + 1);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        applicationPath = command;
                        applicationArguments = string.Empty;
                    }
                }

                if (!string.IsNullOrWhiteSpace(printer))
                {
                    if (command.IndexOf("%2", StringComparison.Ordinal) > -1)
                    {
                        if (Environment.OSVersion.Version.Build >= 6000)
                        {
                            Log.Info("Printing using the raw printer name on '{0}'.", file);
                            new RawPrinter().PrintRawFile(printer, file, System.IO.Path.GetFileName(file));
                            return true;
                        }
                    }
                }

                Log.Info("Printing '{0}' using '{1}'.", file, command);

                // Shell execution is off here, so the executable runs directly with the argument
                // string split out above.
                ProcessStartInfo extraInfo = new ProcessStartInfo(applicationPath)
                {
                    Arguments = applicationArguments,
                    CreateNoWindow = false,
                    UseShellExecute = false
                };

                using (Process process = new Process())
                {
                    process.StartInfo = extraInfo;
                    // An empty applicationPath makes Start throw, so a file whose type has no
                    // registered command ends up in the catch below.
                    process.Start();

                    if (!process.WaitForExit(5000))
                    {
                        if (!process.HasExited)
                        {
                            if (process.CloseMainWindow())
                            {
                                if (!process.WaitForExit(2000))
                                {
                                    process.Kill();
                                }
                            }
                            else
                            {
                                process.Kill();
                            }
                        }
                    }
                }

                // Returns true once the process has been started and waited on, whatever its exit
                // code.
                return true;
            }
            catch (Exception ex)
            {
                // With throwExceptions set, the exception is rethrown and nothing is saved for a
                // retry.
                if (throwExceptions)
                {
                    throw;
                }

                Log.Error(ex, "Exception trying to print document.  Saving file to failure directory.  File '{0}'", file);

                // Save file to failure directory
                try
                {
                    // The marker file holds only the path, in UTF-8, and is named by the current
                    // time down to a ten-thousandth of a second. RetryPrinting reads the path
                    // back. If the folder is missing, the write fails with an IOException that is
                    // caught below.
                    File.WriteAllText(Path.Combine(this.paths.FailureDirectory, this.id.ToString(), "unprintable_data_{0}.tmp".FormatWith(DateTime.Now.ToString("yyyyMMddHHmmssffff", CultureInfo.InvariantCulture))), file, System.Text.Encoding.UTF8);
                }
                catch (IOException ioex)
                {
                    Log.Error(ioex, "Exception trying to write document to the failure location.  File '{0}'", file);
                }
            }

            // Reached after a logged and saved failure, or after the shell verb threw, so the
            // caller treats the file as handled.
            return true;
        }

        /// <summary>
        /// Looks up the extension's key under HKEY_CLASSES_ROOT and reads its default value as the
        /// ProgID. CurVer can redirect that ProgID to another one. The method then returns the
        /// default value of shell\Print\command or shell\PrintTo\command. For example, if the .txt
        /// key names txtfile and no CurVer exists, it reads txtfile\shell\Print\command. Empty
        /// means nothing was found.
        /// </summary>
        private static string GetPrintCommandFromRegistry(string file, string printer)
        {
            string progId;
            using (RegistryKey rootKey = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(file)))
            {
                if (rootKey == null)
                {
                    return string.Empty;
                }

                progId = rootKey.GetValue(string.Empty) as string;
            }

            // An extension key without a default value names no file type.
            if (string.IsNullOrEmpty(progId))
            {
                return string.Empty;
            }

            using (RegistryKey typeKey = Registry.ClassesRoot.OpenSubKey("{0}\\CurVer".FormatWith(progId)))
            {
                if (typeKey != null)
                {
                    // The default value of CurVer names the ProgID whose shell commands are read
                    // instead of the original one.
                    progId = typeKey.GetValue(string.Empty).ToString();
                }
            }

            // No printer specified, load default printer command
            if (string.IsNullOrWhiteSpace(printer))
            {
                using (RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey("{0}\\shell\\Print\\command".FormatWith(progId)))
                {
                    if (commandKey != null)
                    {
                        return commandKey.GetValue(string.Empty).ToString();
                    }
                }
            }
            else
            {
                // A printer was specified, load printto command
                using (RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey("{0}\\shell\\PrintTo\\command".FormatWith(progId)))
                {
                    if (commandKey != null)
                    {
                        return commandKey.GetValue(string.Empty).ToString();
                    }
                }
            }

            // Nothing found
            return string.Empty;
        }

        /// <summary>
        /// Does nothing until paths, id and enabled are all set. Every marker file, including those
        /// in subfolders, is read and deleted before its path is printed again, so a path that
        /// fails again gets a new marker and is retried on the next pass.
        /// </summary>
        private void RetryPrinting()
        {
            try
            {
                if (this.paths == null || this.id == Guid.Empty || !this.enabled)
                {
                    return;
                }

                if (Directory.Exists(Path.Combine(this.paths.FailureDirectory, this.id.ToString())))
                {
                    var files = Directory.GetFiles(Path.Combine(this.paths.FailureDirectory, this.id.ToString()), "*", SearchOption.AllDirectories);
                    for (int f = 0; f < files.Length; f += 1)
                    {
                        var file = files[f];
                        // Checked before each file, so cancellation stops a pass between files
                        // instead of after the whole folder.
                        if (this.cancelToken.IsCancellationRequested)
                        {
                            return;
                        }

                        var fileName = System.IO.File.ReadAllText(file);

                        // Remove Print File
                        System.IO.File.Delete(file);

                        // Retry Print
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            Log.Info("Retry printing file '{0}'.", fileName);
                            this.PrintFile(fileName, this.printerName, false);
                        }
                    }
                }
            }
            finally
            {
                if (this.retryTimer != null)
                {
                    if (!this.cancelToken.IsCancellationRequested)
                    {
                        // The first pass runs after five seconds. Every pass after it waits 300000
                        // ms, which is five minutes.
                        this.retryTimer.Interval = 1000.0 * 60 * 5; // Every 5 Minutes
                        this.retryTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a snapshot of the queue, one path per line, replacing the old file. An empty
        /// queue leaves an empty file, which LoadSettings then skips. The folder is created on
        /// first use.
        /// </summary>
        private void SaveEventsToQueueFile()
        {
            string queueDirectory = System.IO.Path.Combine(this.paths.QueueDirectory, this.id.ToString());

            lock (this.fileLock)
            {
                try
                {
                    if (!System.IO.Directory.Exists(queueDirectory))
                    {
                        System.IO.Directory.CreateDirectory(queueDirectory);
                    }

                    System.IO.File.WriteAllText(System.IO.Path.Combine(queueDirectory, "print_data_file.txt"), String.Join(Environment.NewLine, this.printFileQueue.ToList()), System.Text.Encoding.UTF8);
                }
                catch (IOException ioex)
                {
                    Log.Error(ioex, "Failed to save queued events to queue file.", this.id);
                }
            }
        }

        /// <summary>
        /// Runs only after a passing license check. When disabled, it deletes the marker files but
        /// leaves their folders. When enabled, it creates the folder, which does nothing if the
        /// folder already exists. When disabled and the folder is absent, it does nothing.
        /// </summary>
        private void ConfigureFailureDirectory()
        {
            if (!this.enabled)
            {
                if (System.IO.Directory.Exists(System.IO.Path.Combine(this.paths.FailureDirectory, this.id.ToString())))
                {
                    // Remove failed files
                    var files = System.IO.Directory.GetFiles(System.IO.Path.Combine(this.paths.FailureDirectory, this.id.ToString()), "*", SearchOption.AllDirectories);
                    for (int i = 0; i < files.Length; i += 1)
                    {
                        System.IO.File.Delete(files[i]);
                    }

                    return;
                }
            }

            if (this.enabled)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.paths.FailureDirectory, this.id.ToString()));
            }
        }
    }
}
