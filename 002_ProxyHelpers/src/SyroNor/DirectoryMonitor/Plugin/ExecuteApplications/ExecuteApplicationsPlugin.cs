namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications.UI;
    using SyroNor.Utility;

    /// <summary>
    /// Runs a program for the events of a watched folder, its parameters expanded from the
    /// event's macros. The folder's settings are the fields of <see cref="ExecuteSettings"/>.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class ExecuteApplicationsPlugin : IMonitoringPlugin, IMonitoringPluginUI, IDisposable
    {
        /// <summary>
        /// The setting keys: Enabled and the property names of <see cref="ExecuteSettings"/>.
        /// </summary>
        internal const string SettingEnabled = "Enabled";
        internal const string SettingExecuteFile = "ExecuteFile";
        internal const string SettingParameters = "Parameters";
        internal const string SettingSilent = "Silent";
        internal const string SettingSequential = "Sequential";
        internal const string SettingDelay = "Delay";
        internal const string SettingCount = "Count";
        internal const string SettingTimeout = "Timeout";
        internal const string SettingInactivity = "Inactivity";

        internal const string SharedPluginName = "DirectoryMonitor.Plugin.ExecuteApplications";

        private static readonly Regex MacroPattern = new Regex("<%[^<>%]*%>", RegexOptions.Compiled);

        private readonly ExecuteSettings layout = new ExecuteSettings();

        private readonly object sync = new object();

        private IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private IMonitoringPluginHost pluginHost;

        private Task sequence = Task.FromResult(0);

        private Timer inactivityTimer;

        private MonitoringEventArgs lastEvent;

        private volatile bool paused;

        public string PluginName
        {
            get { return SharedPluginName; }
        }

        /// <summary>
        /// No feature lock is known for this plugin.
        /// </summary>
        public int FeatureId
        {
            get { return 0; }
        }

        public string DisplayName
        {
            get { return "Execute Applications"; }
        }

        public bool Enabled { get; private set; }

        public int Priority
        {
            get { return 0; }
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            if (!Enabled || paused || eventDetail == null)
            {
                return;
            }

            if (layout.Inactivity > TimeSpan.Zero)
            {
                // Each event restarts the wait: the program runs once the folder has been quiet.
                lock (sync)
                {
                    lastEvent = eventDetail;
                    if (inactivityTimer == null)
                    {
                        inactivityTimer = new Timer(InactivityElapsed);
                    }

                    inactivityTimer.Change(layout.Inactivity, Timeout.InfiniteTimeSpan);
                }

                return;
            }

            Schedule(eventDetail);
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            settings = new Dictionary<string, object>(pluginSettings ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
            Enabled = settings.GetSetting(SettingEnabled, false);
            layout.ExecuteFile = settings.GetSetting(SettingExecuteFile, string.Empty);
            layout.Parameters = settings.GetSetting(SettingParameters, string.Empty);
            layout.Silent = settings.GetSetting(SettingSilent, false);
            layout.Sequential = settings.GetSetting(SettingSequential, false);
            layout.Delay = settings.GetSetting(SettingDelay, (short)0);
            layout.Count = settings.GetSetting(SettingCount, (short)1);
            layout.Timeout = settings.GetSetting(SettingTimeout, (short)0);
            layout.Inactivity = settings.GetSetting(SettingInactivity, TimeSpan.Zero);
            Enabled = Enabled && !string.IsNullOrEmpty(layout.ExecuteFile);
        }

        public IDictionary<string, object> GetSettings()
        {
            return new Dictionary<string, object>(settings, StringComparer.OrdinalIgnoreCase);
        }

        public void PauseProcessing()
        {
            paused = true;
            lock (sync)
            {
                if (inactivityTimer != null)
                {
                    inactivityTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        public void ResumeProcessing()
        {
            paused = false;
        }

        public bool Initialize(IMonitoringPluginHost host)
        {
            pluginHost = host;
            return true;
        }

        /// <summary>
        /// The plugin has no view of its own.
        /// </summary>
        public IView GetView(IDictionary<string, object> settings)
        {
            return null;
        }

        public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
        {
            return new ExecuteApplicationsSettingsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        /// <summary>
        /// The plugin has no options.
        /// </summary>
        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            return null;
        }

        public void Dispose()
        {
            lock (sync)
            {
                if (inactivityTimer != null)
                {
                    inactivityTimer.Dispose();
                    inactivityTimer = null;
                }
            }
        }

        /// <summary>
        /// Expands the macros of the parameters for the event. A value with spaces is put in
        /// quotes unless the macro already stands in quotes.
        /// </summary>
        internal static string ExpandParameters(string parameters, MonitoringEventArgs eventDetail)
        {
            if (string.IsNullOrEmpty(parameters))
            {
                return string.Empty;
            }

            return MacroPattern.Replace(parameters, match =>
            {
                string value = Macros.Expand(match.Value, eventDetail);
                bool quoted = match.Index > 0 && parameters[match.Index - 1] == '"';
                if (value != match.Value && !quoted && value.IndexOf(' ') >= 0)
                {
                    return "\"" + value + "\"";
                }

                return value;
            });
        }

        private void InactivityElapsed(object state)
        {
            MonitoringEventArgs eventDetail;
            lock (sync)
            {
                eventDetail = lastEvent;
                lastEvent = null;
            }

            if (eventDetail != null && !paused)
            {
                Schedule(eventDetail);
            }
        }

        /// <summary>
        /// Sequential runs wait for the ones before them; the others run side by side.
        /// </summary>
        private void Schedule(MonitoringEventArgs eventDetail)
        {
            string arguments = ExpandParameters(layout.Parameters, eventDetail);
            if (layout.Sequential)
            {
                lock (sync)
                {
                    sequence = sequence.ContinueWith(t => Run(arguments), TaskScheduler.Default);
                }
            }
            else
            {
                Task.Run(() => Run(arguments));
            }
        }

        /// <summary>
        /// Waits Delay milliseconds, then runs the program Count times, one run after the other;
        /// a run still going after Timeout seconds is stopped.
        /// </summary>
        private void Run(string arguments)
        {
            if (layout.Delay > 0)
            {
                Thread.Sleep(layout.Delay);
            }

            for (int run = 0; run < Math.Max((short)1, layout.Count); run++)
            {
                try
                {
                    var startInfo = new ProcessStartInfo(layout.ExecuteFile, arguments)
                    {
                        UseShellExecute = false,
                        CreateNoWindow = layout.Silent,
                        WindowStyle = layout.Silent ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal
                    };
                    using (Process process = Process.Start(startInfo))
                    {
                        if (process == null)
                        {
                            continue;
                        }

                        if (layout.Timeout > 0)
                        {
                            if (!process.WaitForExit(layout.Timeout * 1000))
                            {
                                Log.Warn("{0} ran longer than {1} s and was stopped.", layout.ExecuteFile, layout.Timeout);
                                process.Kill();
                            }
                        }
                        else
                        {
                            process.WaitForExit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "{0} could not be run.", layout.ExecuteFile);
                    return;
                }
            }
        }
    }
}
