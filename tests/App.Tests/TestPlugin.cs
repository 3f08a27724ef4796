namespace SyroNor.DirectoryMonitor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows.Forms;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;

    /// <summary>
    /// A small plugin for the tests: a monitoring plugin that records what LoadSettings gets, with a
    /// settings view holding one text box.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TestPlugin : IMonitoringPlugin, IMonitoringPluginUI
    {
        /// <summary>
        /// The settings each LoadSettings call got, with its folder's id.
        /// </summary>
        public static readonly List<KeyValuePair<Guid, IDictionary<string, object>>> LoadedSettings = new List<KeyValuePair<Guid, IDictionary<string, object>>>();

        private IDictionary<string, object> settings = new Dictionary<string, object>();

        public string PluginName => "TestPlugin";

        public int FeatureId => 99;

        public string DisplayName => "Test plugin";

        public bool Enabled => true;

        public int Priority => 1;

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            settings = pluginSettings;
            lock (LoadedSettings)
            {
                LoadedSettings.Add(new KeyValuePair<Guid, IDictionary<string, object>>(directoryId, pluginSettings));
            }
        }

        public IDictionary<string, object> GetSettings() => settings;

        public void PauseProcessing()
        {
        }

        public void ResumeProcessing()
        {
        }

        public bool Initialize(IMonitoringPluginHost host) => true;

        public IView GetView(IDictionary<string, object> viewSettings) => new TestView();

        public ISettingsView GetSettingsView(IDictionary<string, object> viewSettings, string directoryPath) => new TestSettingsView(viewSettings);

        public IOptionsView GetOptionsView(IDictionary<string, object> viewSettings) => null;
    }

    /// <summary>
    /// The test plugin's settings view: one text box for the "Target" setting.
    /// </summary>
    public class TestSettingsView : UserControl, ISettingsView
    {
        public TestSettingsView(IDictionary<string, object> settings)
        {
            object target;
            Target.Text = settings.TryGetValue("Target", out target) ? Convert.ToString(target) : string.Empty;
            Controls.Add(Target);
        }

        public TextBox Target { get; } = new TextBox();

        public string PluginName => "TestPlugin";

        public int FeatureId => 99;

        public UserControl GetUserControl() => this;

        public IDictionary<string, object> GetSettings() => new Dictionary<string, object> { { "Target", Target.Text } };
    }

    /// <summary>
    /// The test plugin's view: records each event the host hands it.
    /// </summary>
    public class TestView : UserControl, IView
    {
        public static readonly List<MonitoringEventArgs> Events = new List<MonitoringEventArgs>();

        public string PluginName => "TestPlugin";

        public int FeatureId => 99;

        public bool Active { get; set; }

        public new bool Enabled { get; set; } = true;

        public UserControl GetUserControl() => this;

        public void RestoreEvents(IEnumerable<MonitoringEventArgs> events, System.Threading.CancellationToken cancelToken)
        {
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            lock (Events)
            {
                Events.Add(eventDetail);
            }
        }

        public void LoadSettings(IDictionary<string, object> settings)
        {
        }

        public ContextMenuStrip GetMenu() => null;
    }
}
