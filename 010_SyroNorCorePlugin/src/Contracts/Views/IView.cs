using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Contracts.Views
{
    /// <summary>
    /// A view shares HandleEvent with IMonitoringPlugin but also receives past events through
    /// RestoreEvents, whose CancellationToken lets a long restore be stopped. Because the view is
    /// IDisposable, whoever creates it should dispose it when finished.
    /// </summary>
    public interface IView : IPlugin, IDisposable
    {
        /// <summary>
        /// Whether or not the view if enabled
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Whether or not this view has focus
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Get the user control for this view
        /// </summary>
        /// <returns>A UserControl for display</returns>
        UserControl GetUserControl();

        /// <summary>
        /// Restore events to the view
        /// </summary>
        /// <param name="events">Events to restore</param>
        /// <param name="cancelToken">Cancel token</param>
        void RestoreEvents(IEnumerable<MonitoringEventArgs> events, CancellationToken cancelToken);

        /// <summary>
        /// Raised when events occur
        /// </summary>
        /// <param name="eventDetail">The event's detail</param>
        void HandleEvent(MonitoringEventArgs eventDetail);

        /// <summary>
        /// Load the view's settings
        /// </summary>
        /// <param name="settings">The view's settings</param>
        void LoadSettings(IDictionary<string, object> settings);

        /// <summary>
        /// Get the context menu for the view
        /// </summary>
        /// <returns>A context menu strip with the appropriate menu item options</returns>
        ContextMenuStrip GetMenu();
    }
}
