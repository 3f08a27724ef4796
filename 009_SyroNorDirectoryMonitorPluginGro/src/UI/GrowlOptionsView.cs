using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Plugin.Growl.Properties;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.UI
{
    /// <summary>
    /// The Growl server the notifications go to: name, port and password.
    /// </summary>
    public partial class GrowlOptionsView : UserControl, IOptionsView, IPlugin
    {
        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        public GrowlOptionsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            pluginHost = host;
            viewSettings = settings;
            textBoxServer.Text = settings.GetSetting(Common.GrowlConfig.ServerKey, Common.GrowlConfig.DefaultServer);
            numericUpDownPort.Value = Math.Max(numericUpDownPort.Minimum, Math.Min(numericUpDownPort.Maximum, settings.GetSetting(Common.GrowlConfig.PortKey, Common.GrowlConfig.DefaultPort)));
            textBoxPassword.Text = settings.GetSetting(Common.GrowlConfig.PasswordKey, string.Empty);
        }

        public override string Text
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public string PluginName
        {
            get { return "DirectoryMonitor.Plugin.Growl"; }
        }

        public int FeatureId
        {
            get { return Feature.GrowlPlugin; }
        }

        public UserControl GetUserControl()
        {
            if (IsDisposed)
            {
                return new GrowlOptionsView(pluginHost, viewSettings);
            }

            return this;
        }

        public IDictionary<string, object> GetSettings()
        {
            IDictionary<string, object> retVal = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            retVal.Add(Common.GrowlConfig.ServerKey, textBoxServer.Text.Trim());
            retVal.Add(Common.GrowlConfig.PortKey, (int)numericUpDownPort.Value);
            retVal.Add(Common.GrowlConfig.PasswordKey, textBoxPassword.Text);
            Common.GrowlConfig.Load(retVal);
            return retVal;
        }
    }
}
