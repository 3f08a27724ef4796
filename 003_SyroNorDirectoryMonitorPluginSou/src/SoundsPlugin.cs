namespace SyroNor.DirectoryMonitor.Plugin.Sounds
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Plugin.Sounds.Properties;
    using SyroNor.DirectoryMonitor.Plugin.Sounds.UI;
    using SyroNor.Utility;

    /// <summary>
    /// Plays the sound chosen for a watched folder on each of its events (IMonitoringPlugin, one
    /// instance per monitor; the folder's player is kept in MemoryDictionary.Players), and gives the
    /// host its settings view (IMonitoringPluginUI).
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class SoundsPlugin : IMonitoringPlugin, IMonitoringPluginUI, IDisposable
    {
        internal const string SettingEnabled = "Enabled";
        internal const string SettingSoundFile = "SoundFile";
        internal const string SettingLoop = "LoopSound";

        private readonly IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private IMonitoringPluginHost host;
        private Guid id = Guid.Empty;
        private bool enabled;
        private string soundFile = string.Empty;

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
            get { return "DirectoryMonitor.Plugin.Sounds"; }
        }

        public int FeatureId
        {
            get { return 3; }
        }

        public int Priority
        {
            get { return 3; }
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

            this.soundFile = this.settings.GetSetting(SettingSoundFile, string.Empty) ?? string.Empty;
            this.enabled = this.settings.GetSetting(SettingEnabled, false) && this.soundFile.Length > 0;
            var player = MemoryDictionary.Players.GetOrAdd(directoryId, key => new SelectionAttribute());
            player.FindConfig(this.enabled ? this.soundFile : string.Empty, this.settings.GetSetting(SettingLoop, false));
        }

        public IDictionary<string, object> GetSettings()
        {
            return this.settings;
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            SelectionAttribute player;
            if (eventDetail == null || !this.enabled || !MemoryDictionary.Players.TryGetValue(this.id, out player))
            {
                return;
            }

            if (!File.Exists(this.soundFile))
            {
                Log.Warn(Resources.COULD_NOT_PLAY_SOUND, this.soundFile);
                return;
            }

            Log.Info(Resources.PLAYING_SOUND, this.soundFile, eventDetail.FullPath);
            player.LoadPlugin();
        }

        /// <summary>
        /// The folder is no longer watched: a looping sound stops.
        /// </summary>
        public void PauseProcessing()
        {
            SelectionAttribute player;
            if (MemoryDictionary.Players.TryGetValue(this.id, out player))
            {
                player.FindConfig();
            }
        }

        public void ResumeProcessing()
        {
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
            return new SoundsSettingsView(this.host, settings ?? new Dictionary<string, object>());
        }

        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            return null;
        }

        public void Dispose()
        {
            SelectionAttribute player;
            if (this.id != Guid.Empty && MemoryDictionary.Players.TryRemove(this.id, out player))
            {
                player.Dispose();
            }
        }
    }
}
