using System;
using System.Collections.Generic;

namespace SyroNor.Core.Plugin.Contracts
{
    /// <summary>
    /// Monitoring plugin interface
    /// </summary>
    public interface IMonitoringPlugin : IPlugin
	{
		/// <summary>
		/// The plugin name
		/// </summary>
        string DisplayName
        {
            // Only a getter is declared, so callers can read the name but cannot rename a plugin
            // through this contract.
            get;
        }

        /// <summary>
        /// Whether or not the plugin is enabled (independent from Dirwalk enabled status)
        /// </summary>
        bool Enabled
        {
            // This is read-only too, so the host cannot switch a plugin on or off through this
            // interface, unlike IView.Enabled, which also has a setter.
            get;
        }

        /// <summary>
        /// Handle an event by the watcher component
        /// </summary>
        /// <param name="eventDetail">
        /// Details about the event that occurred
        /// </param>
        void HandleEvent(MonitoringEventArgs eventDetail);

        /// <summary>
        /// Load the plugin settings
        /// </summary>
        /// <param name="directoryId">The ID of the directory these settings were saved for</param>
        /// <param name="pluginSettings">Generic bag of settings</param>
        /// <param name="pluginOptions">Saved user preferences</param>
        void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions);

        /// <summary>
        /// Get the plugin settings
        /// </summary>
        /// <returns>Generic bag of settings</returns>
        IDictionary<string, object> GetSettings();

        /// <summary>
        /// Allows the plugin to handle a 'watcher stop' event
        /// </summary>
        void PauseProcessing();

        /// <summary>
        /// Allows the plugin to handle a 'watcher start' event
        /// </summary>
        void ResumeProcessing();
	}
}
