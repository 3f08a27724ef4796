namespace SyroNor.DirectoryMonitor.Plugin.GridLog
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Plugin.GridLog.UI;

    /// <summary>
    /// Gives the host the grid of all monitored events (GridLogView).
    /// </summary>
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class GridLogPlugin : IGridLog
    {
        private IMonitoringPluginHost host;

        /// <summary>
        /// The name the view goes by too, so the host keeps the view's settings under it.
        /// </summary>
        public string PluginName
        {
            get { return typeof(IGridLog).Name; }
        }

        public int FeatureId
        {
            get { return 12; }
        }

        /// <summary>
        /// The grid is the main view, so it comes first.
        /// </summary>
        public int Priority
        {
            get { return 1; }
        }

        public bool Initialize(IMonitoringPluginHost host)
        {
            this.host = host;
            return true;
        }

        public IView GetView(IDictionary<string, object> settings)
        {
            var view = new GridLogView(this.host);
            view.LoadSettings(settings);
            return view;
        }

        public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
        {
            return null;
        }

        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            return null;
        }
    }
}
