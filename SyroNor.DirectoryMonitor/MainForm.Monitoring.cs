namespace SyroNor.DirectoryMonitor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Monitoring;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Common;
    using SyroNor.DirectoryMonitor.Common.Communication;
    using SyroNor.Utility;

    /// <summary>
    /// The main window's part that watches the folders: the monitors, the stored events and the
    /// plugins' settings and options.
    /// </summary>
    public partial class MainForm
    {
        private PathHelper paths;
        private EventsManager eventsManager;
        private MonitorManager monitorManager;
        private MonitoringControlHost controlHost;

        /// <summary>
        /// Starts the monitors that are stopped, and again when a missing folder comes back.
        /// </summary>
        private readonly Timer availabilityTimer = new Timer { Interval = 10000 };

        /// <summary>
        /// Gets the folder the plugins are loaded from.
        /// </summary>
        private static string PluginsDirectory
        {
            get { return PathHelper.PluginsDirectory; }
        }

        /// <summary>
        /// Gets the path where settings files can go.
        /// </summary>
        public string UserSettingsPath
        {
            get { return paths.SettingsDirectory; }
        }

        /// <summary>
        /// Gets the monitors of the watched folders.
        /// </summary>
        public MonitorManager MonitorManager
        {
            get { return monitorManager; }
        }

        /// <summary>
        /// Clears the stored events and the views.
        /// </summary>
        public void ClearEvents()
        {
            eventsManager.Clear(true);
            foreach (var view in views)
            {
                view.RestoreEvents(Enumerable.Empty<MonitoringEventArgs>(), closingTokenSource.Token);
            }
        }

        /// <summary>
        /// Creates the settings folders, the event store and the monitors, and starts the monitors.
        /// </summary>
        /// <param name="settingsInstance">The settings instance.</param>
        private void StartMonitoring(string settingsInstance)
        {
            paths = new PathHelper(settingsInstance);
            eventsManager = new EventsManager(paths);
            // A list changed elsewhere, or a refresh asked through the control host, is reloaded on the UI thread; before
            // the window exists the load below reads it.
            Action reload = () => { if (IsHandleCreated) BeginInvoke((Action)LoadMonitors); };
            monitorManager = new MonitorManager(paths, reload, reload);
            LoadMonitors();
            controlHost = new MonitoringControlHost("SyroNor.DirectoryMonitor/" + settingsInstance, monitorManager);
            controlHost.StartControlHost();
            availabilityTimer.Tick += (s, e) => monitorManager.CheckAvailability();
            availabilityTimer.Start();
        }

        /// <summary>
        /// Stops the monitors and the event store.
        /// </summary>
        private void StopMonitoring()
        {
            availabilityTimer.Dispose();
            controlHost.Dispose();
            monitorManager.Dispose();
            eventsManager.Dispose();
        }

        /// <summary>
        /// Loads the monitor list from the settings file, starts the monitors and lists them.
        /// </summary>
        private void LoadMonitors()
        {
            monitorManager.Load(OnMonitoringEvent, OnPluginError);
            monitorManager.CheckAvailability();
            ListFolders();
        }

        /// <summary>
        /// Hands the past events to the views.
        /// </summary>
        private void RestorePastEvents()
        {
            try
            {
                List<MonitoringEventArgs> pastEvents = eventsManager.Load().OrderBy(e => e.EventTime).ToList();
                foreach (var view in views.Where(v => v.Enabled))
                {
                    view.RestoreEvents(pastEvents, closingTokenSource.Token);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Could not restore the past events");
            }
        }

        /// <summary>
        /// Keeps an event in the event store and hands it to the views when the store kept it.
        /// </summary>
        /// <param name="sender">The monitor.</param>
        /// <param name="e">The event.</param>
        private void OnMonitoringEvent(object sender, MonitoringEventArgs e)
        {
            eventsManager.HandleUniqueEvent(e);
            // The views show what the event store keeps (Save decides duplicates under its lock), so the
            // events shown live are those that come back after a restart.
            if (eventsManager.Save(e))
            {
                ShowEvent(e);
            }
        }

        /// <summary>
        /// Logs a plugin's failure.
        /// </summary>
        /// <param name="sender">The monitor.</param>
        /// <param name="e">The failure.</param>
        private void OnPluginError(object sender, PluginErrorEventArgs e)
        {
            Log.Error(e.Exception, "Plugin error in monitor {0}", sender);
        }

        /// <summary>
        /// Shows the watched folders in the list.
        /// </summary>
        private void ListFolders()
        {
            folderList.Items.Clear();
            foreach (var monitor in monitorManager.Monitors.OrderBy(m => m.PathToMonitor))
            {
                folderList.Items.Add(monitor);
            }
        }

        /// <summary>
        /// Lets the user pick a folder to watch; the list is saved.
        /// </summary>
        private void AddFolder()
        {
            using (var dialog = new FolderBrowserDialog { Description = "Folder to watch" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddFolder(dialog.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Watches a folder and saves the list.
        /// </summary>
        /// <param name="path">The folder.</param>
        public void AddFolder(string path)
        {
            try
            {
                monitorManager.Add(path, OnMonitoringEvent, OnPluginError);
                monitorManager.Save();
                monitorManager.CheckAvailability();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Could not watch {0}", path);
                ShowMessage(true, "Could not watch " + path + ": " + ex.Message, Text, HostMessageType.Error);
            }

            ListFolders();
        }

        /// <summary>
        /// Stops watching the selected folder and saves the list.
        /// </summary>
        private void RemoveSelectedFolder()
        {
            var monitor = folderList.SelectedItem as FileSystemMonitor;
            if (monitor != null)
            {
                monitorManager.Remove(monitor.Id, true);
                monitorManager.Save();
                ListFolders();
            }
        }

        /// <summary>
        /// Shows each plugin's settings view for the selected folder; on OK they are stored.
        /// </summary>
        private void ShowFolderSettings()
        {
            var monitor = folderList.SelectedItem as FileSystemMonitor;
            if (monitor == null)
            {
                return;
            }

            var settingsViews = new List<ISettingsView>();
            foreach (var plugin in uiPlugins)
            {
                ISettingsView view = FromPlugin(plugin, p => p.GetSettingsView(GetPluginSettings(monitor, p.PluginName), monitor.PathToMonitor));
                if (view != null)
                {
                    settingsViews.Add(view);
                }
            }

            using (var dialog = new PluginViewsDialog("Settings for " + monitor.PathToMonitor, settingsViews.Select(v => new KeyValuePair<string, UserControl>(v.PluginName, v.GetUserControl()))))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    StoreFolderSettings(monitor, settingsViews);
                }
            }
        }

        /// <summary>
        /// Stores what each settings view holds as its plugin's settings in the monitor and saves the
        /// monitor list; the plugins get them through LoadSettings.
        /// </summary>
        /// <param name="monitor">The monitor of the folder.</param>
        /// <param name="settingsViews">The settings views the user confirmed.</param>
        public void StoreFolderSettings(FileSystemMonitor monitor, IEnumerable<ISettingsView> settingsViews)
        {
            foreach (var view in settingsViews)
            {
                monitor.LoadPluginSettings(view.PluginName, view.GetSettings(), GetOptions(view.PluginName));
            }

            monitorManager.Save();
        }

        /// <summary>
        /// Gets the saved settings of a plugin for a folder.
        /// </summary>
        /// <param name="monitor">The monitor of the folder.</param>
        /// <param name="pluginName">The plugin's name.</param>
        /// <returns>The settings, empty when there are none.</returns>
        private static IDictionary<string, object> GetPluginSettings(FileSystemMonitor monitor, string pluginName)
        {
            var plugin = monitor.MonitorPlugins.FirstOrDefault(p => p.PluginName == pluginName);
            return (plugin != null ? plugin.GetSettings() : null) ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets a plugin's options from the plugin settings file.
        /// </summary>
        /// <param name="pluginName">The plugin's name.</param>
        /// <returns>The options, empty when there are none.</returns>
        private IDictionary<string, object> GetOptions(string pluginName)
        {
            string file = paths.ExternalPluginSettingsFile;
            return XmlSerializerHelper.SettingsFromXml(pluginName, File.Exists(file) ? File.ReadAllText(file) : null);
        }

        /// <summary>
        /// Keeps a plugin's options in the plugin settings file (where the monitors read them at
        /// load) and hands them to its views and to its plugins in every monitor.
        /// </summary>
        /// <param name="pluginName">The plugin's name.</param>
        /// <param name="options">The options.</param>
        private void SetOptions(string pluginName, IDictionary<string, object> options)
        {
            string file = paths.ExternalPluginSettingsFile;
            XDocument document = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("configuration"));
            document.Root.Elements(pluginName).Remove();
            document.Root.Add(new XElement(pluginName, options.Select(o => new XAttribute(o.Key, o.Value.ToSerializedString()))));
            document.Save(file);

            foreach (var view in views.Where(v => v.PluginName == pluginName))
            {
                view.LoadSettings(options);
            }

            foreach (var monitor in monitorManager.Monitors)
            {
                foreach (var plugin in monitor.MonitorPlugins.Where(p => p.PluginName == pluginName))
                {
                    plugin.LoadSettings(monitor.Id, plugin.GetSettings(), options);
                }
            }
        }

        /// <summary>
        /// Checks an e-mail and key with the licence check; a key that passes is kept in the unlock
        /// keys file.
        /// </summary>
        /// <param name="pluginName">The plugin whose feature is to be unlocked.</param>
        /// <param name="featureId">The feature.</param>
        /// <param name="email">The e-mail the key was sold to.</param>
        /// <param name="key">The key.</param>
        /// <returns>null when the feature is unlocked, else why not.</returns>
        public static string Unlock(string pluginName, int featureId, string email, string key)
        {
            if (LicenseChecker.IsValid(email, key, featureId, false))
            {
                LicenseChecker.UpdateLicenseFile(PathHelper.UnlockKeysFile, pluginName, email, key);
                return null;
            }

            Exception error = LicenseChecker.GetLastError();
            return "The licence server refused this e-mail and key; nothing was unlocked." + (error != null ? Environment.NewLine + error.Message : string.Empty);
        }

        /// <summary>
        /// Lets the plugins import the same PathHelper the monitors use.
        /// </summary>
        /// <param name="container">The plugins' container.</param>
        private void AddPluginExports(CompositionContainer container)
        {
            container.ComposeExportedValue(paths);
        }
    }
}
