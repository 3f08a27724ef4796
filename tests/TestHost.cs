using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;

namespace SyroNor.Tests
{
    /// <summary>
    /// The start program as a plugin sees it: it keeps the messages shown and the plugin an unlock was asked for. Its
    /// Unlock dialog unlocks nothing, as the start program's does without a licence.
    /// </summary>
    sealed class TestHost : IMonitoringPluginHost
    {
        public readonly List<string> Messages = new List<string>();

        public string UnlockAskedFor { get; private set; }

        public string UserName { get { return Environment.UserName; } }

        public string UserSettingsPath { get { return Path.GetTempPath(); } }

        public DialogResult ShowMessage(bool modal, string message, string title, HostMessageType messageType) { Messages.Add(message); return DialogResult.OK; }

        public void ShowUnlockDialog(string pluginName, int featureId) { UnlockAskedFor = pluginName; }

        public void ShowUnlockDialog(string pluginName, int featureId, Uri buyNowUrl) { UnlockAskedFor = pluginName; }

        public string ShowMacroEditor(string command, bool requiresQuotesForSpaces, IEnumerable<string> disabledMacros) { return command; }

        public void ClearEvents() { }
    }
}
