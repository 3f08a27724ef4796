namespace SyroNor.Core.Plugin.Contracts
{
    /// <summary>
    /// An interface for plugins which extend the core monitoring functionality of SyroNor.
    /// </summary>
    public interface IMonitoringPluginSystem : IPlugin
    {
        /// <summary>
        /// Gets the plugin's name for display.
        /// </summary>
        string DisplayName
        {
            // Only a label for display; PluginName from IPlugin stays the base identity shared by
            // every plugin type.
            get;
        }

        /// <summary>
        /// Gets a flag indicating whether or not the plugin's monitor is enabled.
        /// </summary>
        bool Enabled
        {
            // Read-only here, so the contract gives the host no way to switch the monitor; only
            // the plugin decides this value.
            get;
        }

        /// <summary>
        /// Handles the event.
        /// </summary>
        /// <param name="eventDetail">The event detail.</param>
        void HandleEvent(MonitoringEventArgs eventDetail);

        /// <summary>
        /// Pauses any plugin processing.
        /// </summary>
        void PauseProcessing();

        /// <summary>
        /// Resumes any plugin processing.
        /// </summary>
        void ResumeProcessing();
    }
}
