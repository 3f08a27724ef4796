namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.Utility;

    /// <summary>
    /// The settings of one watched folder: the To addresses, subject and message (with macros),
    /// attachments and the sending rule with its number.
    /// </summary>
    public partial class EmailerSettingsView : UserControl, ISettingsView, IPlugin
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        private readonly Dictionary<SendingRule, decimal> ruleMinutes = new Dictionary<SendingRule, decimal>();

        private SendingRule shownRule;

        public EmailerSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            pluginHost = host;
            viewSettings = settings;
            comboBoxRule.DataSource = Enum.GetValues(typeof(SendingRule));
            foreach (SendingRule timed in new[] { SendingRule.Inactivity, SendingRule.Schedule, SendingRule.Burst })
            {
                ruleMinutes[timed] = EmailerPlugin.GetMinutes(settings, timed);
            }

            checkBoxEnable.Checked = settings.GetSetting(EmailerSettingKeys.SettingEnabled, false);
            textBoxTo.Text = settings.GetSetting(EmailerSettingKeys.SettingToAddresses, string.Empty);
            textBoxSubject.Text = settings.GetSetting(EmailerSettingKeys.SettingSubject, AssemblyOptions.EMAIL_DEFAULT_SUBJECT);
            textBoxMessage.Text = settings.GetSetting(EmailerSettingKeys.SettingMessage, AssemblyOptions.EMAIL_DEFAULT_MESSAGE);
            checkBoxAttach.Checked = settings.GetSetting(EmailerSettingKeys.SettingAttachFiles, false);
            checkBoxHtml.Checked = settings.GetSetting(EmailerSettingKeys.SettingHtmlMessage, false);
            numericUpDownEvents.Value = Math.Max(1, Math.Min(10000, settings.GetSetting(EmailerSettingKeys.SettingNumberOfEvents, 1)));
            numericUpDownMinutes.Maximum = EmailerSettingKeys.MinutesPerWeek;
            shownRule = settings.GetSetting(EmailerSettingKeys.SettingSendingRule, SendingRule.None);
            comboBoxRule.SelectedItem = shownRule;
            ShowRule();
            comboBoxRule.SelectedIndexChanged += ComboBoxRuleSelectedIndexChanged;
            CheckBoxEnableCheckedChanged(this, EventArgs.Empty);
        }

        public override string Text
        {
            get { return AssemblyOptions.PLUGIN_NAME; }
        }

        public string PluginName
        {
            get { return EmailerPlugin.SharedPluginName; }
        }

        public int FeatureId
        {
            get { return 0; }
        }

        public UserControl GetUserControl()
        {
            if (IsDisposed)
            {
                return new EmailerSettingsView(pluginHost, viewSettings);
            }

            return this;
        }

        /// <summary>
        /// An enabled folder needs valid To addresses: otherwise the user is told why, and the
        /// settings are kept with the folder switched off.
        /// </summary>
        public IDictionary<string, object> GetSettings()
        {
            KeepMinutes();
            bool enabled = checkBoxEnable.Checked;
            if (enabled)
            {
                string[] addresses = EmailerServerSettings.SplitAddresses(textBoxTo.Text);
                int invalid = EmailerServerSettings.FindInvalidAddress(addresses);
                if (addresses.Length == 0)
                {
                    enabled = false;
                    ShowMessage(AssemblyOptions.MSG_TO_ADDRESS_REQUIRED, AssemblyOptions.ERROR, HostMessageType.Error);
                }
                else if (invalid > 0)
                {
                    enabled = false;
                    ShowMessage(AssemblyOptions.MSG_INVALID_EMAIL_ADDRESS.Replace("<%index%>", invalid.ToString()), AssemblyOptions.ERROR, HostMessageType.Error);
                }
                else
                {
                    if (!EmailerSettingKeys.Defaults.IsConfigured)
                    {
                        ShowMessage(AssemblyOptions.MSG_EMAIL_SERVER_NOT_CONFIGURED, AssemblyOptions.WARNING, HostMessageType.Warning);
                    }

                    if (EmailerPlugin.HasInvalidMacros(textBoxSubject.Text))
                    {
                        ShowMessage(AssemblyOptions.MSG_WARNING_MACROS.Replace("<%property name%>", labelSubject.Text.TrimEnd(':')), AssemblyOptions.WARNING_MACROS, HostMessageType.Warning);
                    }

                    if (EmailerPlugin.HasInvalidMacros(textBoxMessage.Text))
                    {
                        ShowMessage(AssemblyOptions.MSG_WARNING_MACROS.Replace("<%property name%>", labelMessage.Text.TrimEnd(':')), AssemblyOptions.WARNING_MACROS, HostMessageType.Warning);
                    }
                }
            }

            checkBoxEnable.Checked = enabled;
            IDictionary<string, object> retVal = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            retVal.Add(EmailerSettingKeys.SettingEnabled, enabled);
            retVal.Add(EmailerSettingKeys.SettingToAddresses, textBoxTo.Text.Trim());
            retVal.Add(EmailerSettingKeys.SettingSubject, textBoxSubject.Text);
            retVal.Add(EmailerSettingKeys.SettingMessage, textBoxMessage.Text);
            retVal.Add(EmailerSettingKeys.SettingAttachFiles, checkBoxAttach.Checked);
            retVal.Add(EmailerSettingKeys.SettingHtmlMessage, checkBoxHtml.Checked);
            retVal.Add(EmailerSettingKeys.SettingSendingRule, (SendingRule)comboBoxRule.SelectedItem);
            retVal.Add(EmailerSettingKeys.SettingNumberOfEvents, (int)numericUpDownEvents.Value);
            retVal.Add(EmailerSettingKeys.SettingInactivityMinutes, ruleMinutes[SendingRule.Inactivity]);
            retVal.Add(EmailerSettingKeys.SettingScheduleMinutes, ruleMinutes[SendingRule.Schedule]);
            retVal.Add(EmailerSettingKeys.SettingBurstMinutes, ruleMinutes[SendingRule.Burst]);
            return retVal;
        }

        private void ShowMessage(string text, string title, HostMessageType type)
        {
            if (pluginHost != null)
            {
                pluginHost.ShowMessage(true, text, title, type);
            }
        }

        private void KeepMinutes()
        {
            if (ruleMinutes.ContainsKey(shownRule))
            {
                ruleMinutes[shownRule] = numericUpDownMinutes.Value;
            }
        }

        /// <summary>
        /// Shows the number the chosen rule uses: events, or its own minutes.
        /// </summary>
        private void ShowRule()
        {
            shownRule = (SendingRule)comboBoxRule.SelectedItem;
            numericUpDownEvents.Visible = labelEvents.Visible = shownRule == SendingRule.NumberOfEvents;
            decimal value;
            bool timed = ruleMinutes.TryGetValue(shownRule, out value);
            numericUpDownMinutes.Visible = labelMinutes.Visible = timed;
            if (timed)
            {
                numericUpDownMinutes.Value = value;
            }
        }

        private void ComboBoxRuleSelectedIndexChanged(object sender, EventArgs e)
        {
            KeepMinutes();
            ShowRule();
        }

        private void ButtonSubjectMacrosClick(object sender, EventArgs e)
        {
            if (pluginHost != null)
            {
                textBoxSubject.Text = pluginHost.ShowMacroEditor(textBoxSubject.Text, false, new string[0]);
            }
        }

        private void ButtonMessageMacrosClick(object sender, EventArgs e)
        {
            if (pluginHost != null)
            {
                textBoxMessage.Text = pluginHost.ShowMacroEditor(textBoxMessage.Text, false, new string[0]);
            }
        }

        private void CheckBoxEnableCheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in groupBoxEmail.Controls)
            {
                if (control != checkBoxEnable)
                {
                    control.Enabled = checkBoxEnable.Checked;
                }
            }
        }
    }
}
