using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Plugin.Syslog.Properties;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog.UI
{
    /// <summary>
    /// The settings of one watched folder: enabled, facility, level and the message format.
    /// </summary>
    public partial class SyslogSettingsView : UserControl, ISettingsView, IPlugin
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        public SyslogSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            pluginHost = host;
            viewSettings = settings;
            comboBoxFacility.DataSource = Enum.GetValues(typeof(SyslogFacility));
            comboBoxLevel.DataSource = Enum.GetValues(typeof(SyslogLevel));
            checkBoxEnable.Checked = settings.GetSetting(Common.SettingEnabled, false);
            comboBoxFacility.SelectedItem = settings.GetSetting(Common.SettingFacility, SyslogDirectorySettings.DefaultFacility);
            comboBoxLevel.SelectedItem = settings.GetSetting(Common.SettingLevel, SyslogDirectorySettings.DefaultLevel);
            textBoxFormat.Text = settings.GetSetting(Common.SettingMessageFormat, Common.DefaultMessageFormat);
            CheckBoxEnableCheckedChanged(this, EventArgs.Empty);
        }

        public override string Text
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public string PluginName
        {
            get { return "DirectoryMonitor.Plugin." + Common.SharedPluginName; }
        }

        public int FeatureId
        {
            get { return 0; }
        }

        public UserControl GetUserControl()
        {
            if (IsDisposed)
            {
                return new SyslogSettingsView(pluginHost, viewSettings);
            }

            return this;
        }

        public IDictionary<string, object> GetSettings()
        {
            IDictionary<string, object> retVal = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            retVal.Add(Common.SettingEnabled, checkBoxEnable.Checked);
            retVal.Add(Common.SettingFacility, (SyslogFacility)comboBoxFacility.SelectedItem);
            retVal.Add(Common.SettingLevel, (SyslogLevel)comboBoxLevel.SelectedItem);
            retVal.Add(Common.SettingMessageFormat, textBoxFormat.Text);
            return retVal;
        }

        private void ButtonMacroEditorClick(object sender, EventArgs e)
        {
            if (pluginHost != null)
            {
                textBoxFormat.Text = pluginHost.ShowMacroEditor(textBoxFormat.Text, false, new string[0]);
            }
        }

        private void CheckBoxEnableCheckedChanged(object sender, EventArgs e)
        {
            comboBoxFacility.Enabled = comboBoxLevel.Enabled = textBoxFormat.Enabled = buttonMacroEditor.Enabled = checkBoxEnable.Checked;
        }
    }
}
