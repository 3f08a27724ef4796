using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;

namespace SyroNor.Tests
{
    /// <summary>A plugin of this assembly; MonitorManagerTests copies the assembly into the Plugins folder.</summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginSystem))]
    public class TestPlugin : IMonitoringPlugin, IMonitoringPluginSystem
    {
        public static readonly ConcurrentQueue<MonitoringEventArgs> Received = new ConcurrentQueue<MonitoringEventArgs>();

        public string PluginName { get { return "TestPlugin"; } }

        public int FeatureId { get { return 0; } }

        public string DisplayName { get { return "Test plugin"; } }

        public bool Enabled { get { return true; } }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            Received.Enqueue(eventDetail);
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
        }

        public IDictionary<string, object> GetSettings()
        {
            return new Dictionary<string, object>();
        }

        public void PauseProcessing()
        {
        }

        public void ResumeProcessing()
        {
        }
    }
}
