using System.Collections.Generic;
using SyroNor.Core.Plugin.Contracts.Views;

namespace SyroNor.Core.Plugin.Contracts
{
    /// <summary>
    /// Interface for plugins which have a user interface.
    /// </summary>
    public interface IMonitoringPluginUI : IPlugin
    {
        /// <summary>
        /// Gets the plugin's priority.
        /// </summary>
        int Priority
        {
            // The contract fixes only an int; how the host orders or picks plugins by this number
            // is not set here.
            get;
        }
        
        /// <summary>
        /// Initializes the monitoring plugin.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <returns>true if successful, false otherwise</returns>
        bool Initialize(IMonitoringPluginHost host);
        
        /// <summary>
        /// Retrieves the view.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>The view</returns>
        IView GetView(IDictionary<string, object> settings);

        /// <summary>
        /// Retrieves the settings view.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="directoryPath">The directory path.</param>
        /// <returns>The view</returns>
        ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath);
        
        /// <summary>
        /// Retrieves the options view.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>The view</returns>
        IOptionsView GetOptionsView(IDictionary<string, object> settings);
    }
}
