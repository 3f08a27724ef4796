using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;

namespace Monitoring.Tests
{
    /// <summary>A monitoring plugin found by MEF in this test assembly; it keeps what it is given.</summary>
    [Export(typeof(IMonitoringPlugin))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RecordingPlugin : IMonitoringPlugin
    {
        public readonly ConcurrentQueue<MonitoringEventArgs> Events = new ConcurrentQueue<MonitoringEventArgs>();
        public IDictionary<string, object> Settings = new Dictionary<string, object>();
        public Guid LoadedFor;

        public string PluginName { get { return "Recording Plugin"; } }
        public int FeatureId { get { return 0; } }
        public string DisplayName { get { return PluginName; } }
        public bool Enabled { get { return true; } }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            Events.Enqueue(eventDetail);
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            LoadedFor = directoryId;
            Settings = pluginSettings;
        }

        public IDictionary<string, object> GetSettings()
        {
            return Settings;
        }

        public void PauseProcessing() { }
        public void ResumeProcessing() { }
    }

    /// <summary>A plugin that fails on every event.</summary>
    [Export(typeof(IMonitoringPlugin))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FailingPlugin : IMonitoringPlugin
    {
        public string PluginName { get { return "Failing"; } }
        public int FeatureId { get { return 0; } }
        public string DisplayName { get { return PluginName; } }
        public bool Enabled { get { return true; } }
        public void HandleEvent(MonitoringEventArgs eventDetail) { throw new InvalidOperationException("plugin failed"); }
        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions) { }
        public IDictionary<string, object> GetSettings() { return new Dictionary<string, object>(); }
        public void PauseProcessing() { }
        public void ResumeProcessing() { }
    }
}
