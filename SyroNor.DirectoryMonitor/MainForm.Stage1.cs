namespace SyroNor.DirectoryMonitor
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Windows.Forms;

    // TEMPORARY until 007/008/014 compile.
    public partial class MainForm
    {
        private static string PluginsDirectory => Path.Combine(Application.StartupPath, "Plugins");
        public string UserSettingsPath => "Settings";
        public void ClearEvents() { }
        private void StartMonitoring() { }
        private void StopMonitoring() { }
        private void RestorePastEvents() { }
        private void AddFolder() { }
        private void RemoveSelectedFolder() { }
        private void ShowFolderSettings() { }
        private IDictionary<string, object> GetOptions(string pluginName) => new Dictionary<string, object>();
        private void SetOptions(string pluginName, IDictionary<string, object> options) { }
        private string Unlock(string pluginName, int featureId, string email, string key) => "not yet";
        private void AddPluginExports(CompositionContainer container) { }
    }
}
