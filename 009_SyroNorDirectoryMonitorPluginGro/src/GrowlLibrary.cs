/*
 * Forwards file system events of a watched folder to a Growl server as GNTP notifications.
 * LoadSettings copies the folder settings, loads the shared GrowlConfig from the plugin options,
 * builds a fresh GrowlConnector and Application, and sets Enabled from the folder flag, the
 * license check and GrowlConfig.Enabled. Until it runs, Enabled is false and HandleEvent does
 * nothing. HandleEvent sends under one lock, registers the notification types while the registered
 * flag is clear, and notifies only once that flag is set. The connector's OK and error callbacks
 * set and clear that flag, so after an error answer the next event registers again.
 */
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using Growl.Connector;
using Growl.CoreLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Plugin.Growl.Properties;
using SyroNor.DirectoryMonitor.Plugin.Growl.UI;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Growl
{
    /// <summary>
    /// Sends each event of a watched folder as a notification to a Growl server (GNTP). The folder's
    /// settings hold Enabled; the plugin options hold the server, port and password. It sends only
    /// while the feature is licensed.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GrowlLibrary : IMonitoringPlugin, IMonitoringPluginUI
    {
        /// <summary>
        /// Parallel to EventNames: the kind at index i is registered and sent under the name at the
        /// same index, so both arrays must keep the same order and length.
        /// </summary>
        private static readonly MonitoringEventTypes[] EventKinds = { MonitoringEventTypes.Created, MonitoringEventTypes.Changed, MonitoringEventTypes.Deleted, MonitoringEventTypes.Renamed };

        private static readonly string[] EventNames = { "Created", "Changed", "Deleted", "Renamed" };

        private const string OtherEvents = "Other";

        /// <summary>
        /// Serializes Register and Notify across threads calling HandleEvent, so two events cannot
        /// both register while the flag is still clear.
        /// </summary>
        private readonly object sendLock = new object();

        private IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private IMonitoringPluginHost pluginHost;

        private GrowlConnector growler;

        private Application application;

        private Guid directoryId;

        /// <summary>
        /// Set by the connector's OK callback and cleared by OnErrorResponse and LoadSettings;
        /// volatile so HandleEvent reads writes made from those callbacks.
        /// </summary>
        private volatile bool registered;

        private volatile bool paused;

        public string PluginName
        {
            get { return "DirectoryMonitor.Plugin.Growl"; }
        }

        public int FeatureId
        {
            get { return Feature.GrowlPlugin; }
        }

        public string DisplayName
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public bool Enabled { get; private set; }

        public int Priority
        {
            get { return 0; }
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            // Enabled stays false until LoadSettings has run, so this also keeps the still-null
            // growler from being used.
            if (!Enabled || paused || eventDetail == null)
            {
                return;
            }

            lock (sendLock)
            {
                try
                {
                    // Registers first, and again after an error answer (the server may have restarted).
                    if (!registered)
                    {
                        growler.Register(application, CreateNotificationTypes());
                    }

                    // Tested again rather than using an else: the flag only turns true once the OK
                    // callback for the registration has fired, and if it has not, this event is
                    // dropped, not queued.
                    if (registered)
                    {
                        // For a rename the text joins old and new path, e.g. C:\a.txt -> C:\b.txt;
                        // otherwise it is just FullPath.
                        string text = !string.IsNullOrEmpty(eventDetail.OldFullPath) ? eventDetail.OldFullPath + " -> " + eventDetail.FullPath : eventDetail.FullPath;
                        // Each notification gets a new Guid as its id; its name must be one of the
                        // registered type names, which GetNotificationName guarantees.
                        growler.Notify(new Notification(application.Name, GetNotificationName(eventDetail.EventType), Guid.NewGuid().ToString(), eventDetail.EventType.GetDescription(), text));
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged with host and port and not rethrown, so the caller keeps
                    // processing; registered is left as it was.
                    Log.Error(ex, Resources.ERROR_SENDING_NOTIFICATION, growler.Hostname, growler.Port);
                }
            }
        }

        /// <summary>
        /// Enabled only when the folder's settings say so, Growl is configured and the feature is licensed.
        /// </summary>
        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            this.directoryId = directoryId;
            // Copies into a case-insensitive dictionary so later lookups ignore key case; null
            // settings give an empty copy.
            settings = new Dictionary<string, object>(pluginSettings ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
            Common.GrowlConfig.Load(pluginOptions);

            bool wanted = settings.GetSetting(Common.GrowlConfig.EnabledKey, false);
            // Short-circuits, so the license file is read only when the folder wants
            // notifications.
            bool valid = wanted && LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, PluginName, FeatureId);
            if (wanted && !valid)
            {
                Log.Warn("{0} is not licensed: no Growl notification is sent for WatchDirectory {1}.", PluginName, directoryId);
            }
            else if (wanted && !Common.GrowlConfig.Enabled)
            {
                Log.Warn("{0}: no Growl server is set in the options, no notification is sent for WatchDirectory {1}.", PluginName, directoryId);
            }

            // A new connector per load picks up changed server, port or password; the defaults
            // fill in keys missing from the options.
            var connector = new GrowlConnector(
                pluginOptions.GetSetting(Common.GrowlConfig.PasswordKey, string.Empty),
                pluginOptions.GetSetting(Common.GrowlConfig.ServerKey, Common.GrowlConfig.DefaultServer),
                pluginOptions.GetSetting(Common.GrowlConfig.PortKey, Common.GrowlConfig.DefaultPort));
            connector.OKResponse += response => registered = true;
            connector.ErrorResponse += OnErrorResponse;
            application = new Application(ProductInfo.ProductName);
            // The new connector has registered nothing yet, so the next event must register first.
            registered = false;
            growler = connector;
            // Needs both a valid license and a configured server; a folder that does not want
            // notifications already has valid false.
            Enabled = valid && Common.GrowlConfig.Enabled;
        }

        public IDictionary<string, object> GetSettings()
        {
            // Returns a copy, so callers cannot change the stored settings through it.
            return new Dictionary<string, object>(settings, StringComparer.OrdinalIgnoreCase);
        }

        public void PauseProcessing()
        {
            paused = true;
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
        /// Growl has no view of its own; the host hands the plugin options here at start-up.
        /// </summary>
        public IView GetView(IDictionary<string, object> settings)
        {
            Common.GrowlConfig.Load(settings);
            return null;
        }

        public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
        {
            return new GrowlSettingsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            Common.GrowlConfig.Load(settings);
            return new GrowlOptionsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        /// <summary>
        /// One notification type per kind of file event (directory events go with their kind), one for the rest.
        /// </summary>
        private static NotificationType[] CreateNotificationTypes()
        {
            // Five types: the four event kinds in array order, then Other last.
            NotificationType[] types = new NotificationType[EventKinds.Length + 1];
            for (int i = 0; i < EventKinds.Length; i++)
            {
                types[i] = new NotificationType(EventNames[i], EventKinds[i].GetDescription(), null, true);
            }

            types[EventKinds.Length] = new NotificationType(OtherEvents, Resources.OTHER_EVENTS, null, true);
            return types;
        }

        private static string GetNotificationName(MonitoringEventTypes eventType)
        {
            // Strips the Directories flag, e.g. Created|Directories becomes Created and maps to
            // "Created"; combined or unlisted kinds give "Other".
            MonitoringEventTypes kind = eventType & ~MonitoringEventTypes.Directories;
            int index = Array.IndexOf(EventKinds, kind);
            return index >= 0 ? EventNames[index] : OtherEvents;
        }

        private void OnErrorResponse(Response response)
        {
            // Clearing the flag makes the next HandleEvent register again before notifying.
            registered = false;
            Log.Warn(Resources.ERROR_GROWL_ANSWER, growler.Hostname, growler.Port, response.ErrorCode, response.ErrorDescription);
        }
    }
}
