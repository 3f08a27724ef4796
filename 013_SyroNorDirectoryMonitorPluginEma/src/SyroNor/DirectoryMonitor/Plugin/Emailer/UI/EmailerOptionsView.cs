namespace SyroNor.DirectoryMonitor.Plugin.Emailer.UI
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;

    /// <summary>
    /// The e-mail server of all folders: shown here, set in <see cref="OptionsForm"/> and tried
    /// with <see cref="TestEmailForm"/>.
    /// </summary>
    public partial class EmailerOptionsView : UserControl, IOptionsView, IPlugin
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        private readonly EmailerServerSettings server;

        public EmailerOptionsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            pluginHost = host;
            viewSettings = settings;
            server = EmailerServerSettings.FromOptions(settings);
            server.CopyTo(EmailerSettingKeys.Defaults);
            ShowServer();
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
                return new EmailerOptionsView(pluginHost, viewSettings);
            }

            return this;
        }

        public IDictionary<string, object> GetSettings()
        {
            return server.ToOptions();
        }

        private void ShowServer()
        {
            labelServerValue.Text = server.IsConfigured
                ? String.Format(CultureInfo.InvariantCulture, "{0}:{1}{2}", server.Server, server.Port, server.EnableSsl ? " (SSL)" : String.Empty)
                : AssemblyOptions.MSG_EMAIL_SERVER_NOT_CONFIGURED;
            buttonTest.Enabled = server.IsConfigured;
        }

        private void ButtonConfigureClick(object sender, EventArgs e)
        {
            using (var form = new OptionsForm(server))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    server.CopyTo(EmailerSettingKeys.Defaults);
                    ShowServer();
                }
            }
        }

        private void ButtonTestClick(object sender, EventArgs e)
        {
            using (var form = new TestEmailForm(pluginHost, server))
            {
                form.ShowDialog(this);
            }
        }
    }
}
