using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyroNor.Core.Plugin.Contracts
{
    /// <summary>
    /// Plugin host interface
    /// </summary>
    public interface IMonitoringPluginHost
    {
        /// <summary>
        /// The current user
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// The path where settings files can go
        /// </summary>
        string UserSettingsPath { get; }

        /// <summary>
        /// Show a message to the user
        /// </summary>
        /// <param name="modal">Whether or not the dialog is modal</param>
        /// <param name="message">The message</param>
        /// <param name="title">The title for the message box</param>
        /// <param name="messageType">The severity of the message</param>
        /// <returns>The DialogResult</returns>
        DialogResult ShowMessage(bool modal, string message, string title, HostMessageType messageType);

        /// <summary>
        /// Show the main window's Unlock dialog
        /// </summary>
        /// <param name="pluginName">The name of the plugin (used to generate default Buy link)</param>
        /// <param name="featureId">The feature ID to unlock</param>
        void ShowUnlockDialog(string pluginName, int featureId);

        /// <summary>
        /// Show the main window's Unlock dialog
        /// </summary>
        /// <param name="pluginName">The name of the plugin (used to generate default Buy link)</param>
        /// <param name="featureId">The feature ID to unlock</param>
        /// <param name="buyNowUrl">The Buy link specified by the plugin</param>
        void ShowUnlockDialog(string pluginName, int featureId, Uri buyNowUrl);

        /// <summary>
        /// Show the macro editor dialog
        /// </summary>
        /// <param name="command">The command for the plugin</param>
        /// <param name="requiresQuotesForSpaces">Whether or not the command requires quotes for the command-line formatting</param>
        /// <param name="disabledMacros">Which macros are disabled for this plugin</param>
        string ShowMacroEditor(string command, bool requiresQuotesForSpaces, IEnumerable<string> disabledMacros);

        /// <summary>
        /// Clear the events grid
        /// </summary>
        void ClearEvents();
    }
}
