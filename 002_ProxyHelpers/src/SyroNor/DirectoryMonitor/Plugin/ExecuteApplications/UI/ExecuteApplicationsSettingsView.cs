namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.Utility;

    /// <summary>
    /// The settings of one watched folder: the program, its parameters (with macros) and how it
    /// is run.
    /// </summary>
    public partial class ExecuteApplicationsSettingsView : UserControl, ISettingsView, IPlugin
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        public ExecuteApplicationsSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            pluginHost = host;
            viewSettings = settings;
            checkBoxEnable.Checked = settings.GetSetting(ExecuteApplicationsPlugin.SettingEnabled, false);
            textBoxExecuteFile.Text = settings.GetSetting(ExecuteApplicationsPlugin.SettingExecuteFile, string.Empty);
            textBoxParameters.Text = settings.GetSetting(ExecuteApplicationsPlugin.SettingParameters, string.Empty);
            checkBoxSilent.Checked = settings.GetSetting(ExecuteApplicationsPlugin.SettingSilent, false);
            checkBoxSequential.Checked = settings.GetSetting(ExecuteApplicationsPlugin.SettingSequential, false);
            numericUpDownDelay.Value = settings.GetSetting(ExecuteApplicationsPlugin.SettingDelay, (short)0);
            numericUpDownCount.Value = Math.Max((short)1, settings.GetSetting(ExecuteApplicationsPlugin.SettingCount, (short)1));
            numericUpDownTimeout.Value = Math.Max((short)0, settings.GetSetting(ExecuteApplicationsPlugin.SettingTimeout, (short)0));
            numericUpDownInactivity.Value = (decimal)Math.Min(86400, Math.Max(0, settings.GetSetting(ExecuteApplicationsPlugin.SettingInactivity, TimeSpan.Zero).TotalSeconds));
            CheckBoxEnableCheckedChanged(this, EventArgs.Empty);
        }

        public override string Text
        {
            get { return resources.GetString("PLUGIN_NAME"); }
        }

        public string PluginName
        {
            get { return ExecuteApplicationsPlugin.SharedPluginName; }
        }

        public int FeatureId
        {
            get { return 0; }
        }

        public UserControl GetUserControl()
        {
            if (IsDisposed)
            {
                return new ExecuteApplicationsSettingsView(pluginHost, viewSettings);
            }

            return this;
        }

        public IDictionary<string, object> GetSettings()
        {
            IDictionary<string, object> retVal = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            retVal.Add(ExecuteApplicationsPlugin.SettingEnabled, checkBoxEnable.Checked);
            retVal.Add(ExecuteApplicationsPlugin.SettingExecuteFile, textBoxExecuteFile.Text.Trim());
            retVal.Add(ExecuteApplicationsPlugin.SettingParameters, textBoxParameters.Text);
            retVal.Add(ExecuteApplicationsPlugin.SettingSilent, checkBoxSilent.Checked);
            retVal.Add(ExecuteApplicationsPlugin.SettingSequential, checkBoxSequential.Checked);
            retVal.Add(ExecuteApplicationsPlugin.SettingDelay, (short)numericUpDownDelay.Value);
            retVal.Add(ExecuteApplicationsPlugin.SettingCount, (short)numericUpDownCount.Value);
            retVal.Add(ExecuteApplicationsPlugin.SettingTimeout, (short)numericUpDownTimeout.Value);
            retVal.Add(ExecuteApplicationsPlugin.SettingInactivity, TimeSpan.FromSeconds((double)numericUpDownInactivity.Value));

            if (checkBoxEnable.Checked && pluginHost != null && Macros.HasInvalidMacros(textBoxParameters.Text))
            {
                pluginHost.ShowMessage(true, resources.GetString("MSG_WARNING_MACROS"), resources.GetString("WARNING_MACROS"), HostMessageType.Warning);
            }

            return retVal;
        }

        /// <summary>
        /// A picked document is run through the program its file type opens with, where the
        /// system knows one; otherwise the file itself is run.
        /// </summary>
        private void ButtonBrowseClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.FileName = textBoxExecuteFile.Text;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                string program = SelectionDesigner.FindConfig(dialog.FileName);
                if (!string.IsNullOrEmpty(program) && !string.Equals(Path.GetFullPath(program), Path.GetFullPath(dialog.FileName), StringComparison.OrdinalIgnoreCase))
                {
                    textBoxExecuteFile.Text = program;
                    textBoxParameters.Text = "\"" + dialog.FileName + "\"";
                }
                else
                {
                    textBoxExecuteFile.Text = dialog.FileName;
                }
            }
        }

        private void ButtonMacroEditorClick(object sender, EventArgs e)
        {
            if (pluginHost != null)
            {
                textBoxParameters.Text = pluginHost.ShowMacroEditor(textBoxParameters.Text, true, new string[0]);
            }
        }

        private void CheckBoxEnableCheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in groupBoxExecute.Controls)
            {
                if (control != checkBoxEnable)
                {
                    control.Enabled = checkBoxEnable.Checked;
                }
            }
        }
    }
}
