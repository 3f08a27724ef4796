namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Data.Common;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Common;
    using SyroNor.DirectoryMonitor.Plugin.Database.Properties;
    using SyroNor.DirectoryMonitor.Plugin.Database.Providers;
    using SyroNor.DirectoryMonitor.Plugin.Database.UI;
    using SyroNor.Utility;

    /// <summary>
    /// Writes each event of a watched folder to a database (IMonitoringPlugin, one instance per
    /// monitor) through the provider the folder's settings choose, and gives the host the settings
    /// view (IMonitoringPluginUI). Nothing is written unless the licence file unlocks the plugin.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class DatabasePlugin : IMonitoringPlugin, IMonitoringPluginUI
    {
        private readonly IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private IMonitoringPluginHost host;
        private IDatabaseProvider provider;
        private Guid id;
        private bool enabled;
        private bool paused;

        public string DisplayName
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
        }

        public string PluginName
        {
            get { return Common.SharedPluginName; }
        }

        public int FeatureId
        {
            get { return SharedInfo.FeatureIdBase + 1; }
        }

        public int Priority
        {
            get { return 5; }
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            this.id = directoryId;
            this.settings.Clear();
            if (pluginSettings != null)
            {
                foreach (var setting in pluginSettings)
                {
                    this.settings[setting.Key] = setting.Value;
                }
            }

            if (this.provider != null)
            {
                this.provider.Cleanup();
                this.provider = null;
            }

            bool wanted = this.settings.GetSetting(Common.SettingInsertEnabled, false);
            bool valid = wanted && LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, this.PluginName, this.FeatureId);
            this.enabled = valid;
            if (wanted && !valid)
            {
                Log.Warn("{0} is not licensed: no events are written to a database for WatchDirectory {1}.", this.PluginName, this.id);
            }

            if (this.enabled)
            {
                var type = this.settings.GetSetting(Common.SettingProvider, DatabaseType.SqlServerNamedPipe);
                bool windowsAuth = this.settings.GetSetting(Common.SettingUseWindowsAuth, false);

                this.provider = DatabaseProviderFactory.GetProvider(
                    type,
                    this.settings.GetSetting(Common.SettingDatabase, string.Empty),
                    this.settings.GetSetting(Common.SettingServer, string.Empty),
                    this.settings.GetSetting(Common.SettingPort, 0),
                    windowsAuth ? string.Empty : this.settings.GetSetting(Common.SettingUserName, string.Empty),
                    windowsAuth ? string.Empty : CryptoHelper.Decrypt(SharedInfo.HashId, this.settings.GetSetting(Common.SettingPassword, string.Empty)),
                    false);

                if (this.provider == null)
                {
                    Log.Warn("{0}: the database type {1} has no provider; no events are written for WatchDirectory {2}.", this.PluginName, type, this.id);
                    this.enabled = false;
                }
            }
        }

        public IDictionary<string, object> GetSettings()
        {
            return this.settings;
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            IDatabaseProvider target = this.provider;
            if (eventDetail == null || !this.enabled || this.paused || target == null)
            {
                return;
            }

            try
            {
                if (!target.InsertEventData(eventDetail))
                {
                    Log.Warn("{0}: the event on '{1}' was not written to the database {2}.", this.PluginName, eventDetail.FullPath, target.DatabaseName);
                }
            }
            catch (DbException ex)
            {
                Log.Error(ex, "{0}: writing the event on '{1}' to the database {2} failed.", this.PluginName, eventDetail.FullPath, target.DatabaseName);
            }
        }

        public void PauseProcessing()
        {
            this.paused = true;
        }

        public void ResumeProcessing()
        {
            this.paused = false;
        }

        public bool Initialize(IMonitoringPluginHost host)
        {
            this.host = host;
            return true;
        }

        public IView GetView(IDictionary<string, object> settings)
        {
            return null;
        }

        public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
        {
            return new DatabaseSettingsView(this.host, settings);
        }

        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            return null;
        }
    }
}
