using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Plugin.Syslog.Properties;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog.UI
{
    /// <summary>
    /// The syslog server: name, port, protocol (UDP, TCP or TLS) and header format.
    /// </summary>
    public partial class SyslogOptionsView : UserControl, IOptionsView, IPlugin
    {
        private const int ProtocolUdp = 0;
        private const int ProtocolTcp = 1;
        private const int ProtocolTls = 2;

        private readonly IMonitoringPluginHost pluginHost;

        private readonly IDictionary<string, object> viewSettings;

        private int selectedProtocol;

        public SyslogOptionsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            pluginHost = host;
            viewSettings = settings;
            var server = new SyslogServerSettings();
            SyslogPlugin.ReadServerSettings(settings, server);
            textBoxServer.Text = server.Server;
            numericUpDownPort.Value = Math.Max(numericUpDownPort.Minimum, Math.Min(numericUpDownPort.Maximum, server.Port));
            selectedProtocol = server.Protocol == ProtocolType.Udp ? ProtocolUdp : server.Secure ? ProtocolTls : ProtocolTcp;
            comboBoxProtocol.SelectedIndex = selectedProtocol;
            comboBoxHeader.SelectedIndex = server.Header == SyslogHeaderFormat.Rfc5424 ? 1 : 0;
            comboBoxProtocol.SelectedIndexChanged += ComboBoxProtocolSelectedIndexChanged;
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
                return new SyslogOptionsView(pluginHost, viewSettings);
            }

            return this;
        }

        public IDictionary<string, object> GetSettings()
        {
            IDictionary<string, object> retVal = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (textBoxServer.Text.Trim().Length == 0 && pluginHost != null)
            {
                pluginHost.ShowMessage(true, Resources.MSG_SERVER_REQUIRED, Resources.WARNING, HostMessageType.Warning);
            }

            retVal.Add(Common.SettingServer, textBoxServer.Text.Trim());
            retVal.Add(Common.SettingPort, (int)numericUpDownPort.Value);
            retVal.Add(Common.SettingProtocol, comboBoxProtocol.SelectedIndex == ProtocolUdp ? ProtocolType.Udp : ProtocolType.Tcp);
            retVal.Add(Common.SettingSecure, comboBoxProtocol.SelectedIndex == ProtocolTls);
            retVal.Add(Common.SettingHeader, comboBoxHeader.SelectedIndex == 1 ? SyslogHeaderFormat.Rfc5424 : SyslogHeaderFormat.Rfc3164);
            return retVal;
        }

        /// <summary>
        /// A port still at the old protocol's default moves to the new protocol's default.
        /// </summary>
        private void ComboBoxProtocolSelectedIndexChanged(object sender, EventArgs e)
        {
            int oldDefault = GetDefaultPort(selectedProtocol);
            selectedProtocol = comboBoxProtocol.SelectedIndex;
            if ((int)numericUpDownPort.Value == oldDefault)
            {
                numericUpDownPort.Value = GetDefaultPort(selectedProtocol);
            }
        }

        private static int GetDefaultPort(int protocol)
        {
            return SyslogPlugin.GetDefaultPort(protocol == ProtocolUdp ? ProtocolType.Udp : ProtocolType.Tcp, protocol == ProtocolTls);
        }
    }
}
