using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net.Sockets;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Plugin.Syslog.Properties;
using SyroNor.DirectoryMonitor.Plugin.Syslog.UI;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog
{
    /// <summary>
    /// Sends each event of a watched folder as one syslog message. The folder's settings hold
    /// Enabled, Facility, Level and MessageFormat; the plugin options hold the server.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class SyslogPlugin : IMonitoringPlugin, IMonitoringPluginUI
    {
        private readonly SyslogServerSettings serverSettings = new SyslogServerSettings();

        private readonly SyslogDirectorySettings directorySettings = new SyslogDirectorySettings();

        private IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private IMonitoringPluginHost pluginHost;

        private Guid directoryId;

        private volatile bool paused;

        public string PluginName
        {
            get { return "DirectoryMonitor.Plugin." + Common.SharedPluginName; }
        }

        /// <summary>
        /// No feature lock is known for this plugin.
        /// </summary>
        public int FeatureId
        {
            get { return 0; }
        }

        public string DisplayName
        {
            get { return Resources.PLUGIN_NAME; }
        }

        public bool Enabled { get; private set; }

        public int Priority
        {
            get { return 0; }
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            if (!Enabled || paused || eventDetail == null)
            {
                return;
            }

            string message = Macros.Expand(directorySettings.MessageFormat, eventDetail);
            string text = SyslogSender.Format(serverSettings.Header, directorySettings.Facility, directorySettings.Level, eventDetail.EventTime, Environment.MachineName, message);
            try
            {
                SyslogSender.Send(serverSettings, text);
            }
            catch (Exception ex)
            {
                Log.Error(ex, Resources.ERROR_SENDING_MESSAGE, serverSettings.Server, serverSettings.Port);
            }
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            this.directoryId = directoryId;
            settings = new Dictionary<string, object>(pluginSettings ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
            Enabled = settings.GetSetting(Common.SettingEnabled, false);
            directorySettings.Facility = settings.GetSetting(Common.SettingFacility, SyslogDirectorySettings.DefaultFacility);
            directorySettings.Level = settings.GetSetting(Common.SettingLevel, SyslogDirectorySettings.DefaultLevel);
            directorySettings.MessageFormat = settings.GetSetting(Common.SettingMessageFormat, Common.DefaultMessageFormat);
            ReadServerSettings(pluginOptions, serverSettings);
        }

        public IDictionary<string, object> GetSettings()
        {
            return new Dictionary<string, object>(settings, StringComparer.OrdinalIgnoreCase);
        }

        public void PauseProcessing()
        {
            paused = true;
        }

        public void ResumeProcessing()
        {
            paused = false;
        }

        public bool Initialize(IMonitoringPluginHost host)
        {
            pluginHost = host;
            return true;
        }

        /// <summary>
        /// Syslog has no view of its own.
        /// </summary>
        public IView GetView(IDictionary<string, object> settings)
        {
            return null;
        }

        public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
        {
            return new SyslogSettingsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            return new SyslogOptionsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        /// <summary>
        /// Reads the server options; a missing port takes the default of the protocol.
        /// </summary>
        internal static void ReadServerSettings(IDictionary<string, object> options, SyslogServerSettings server)
        {
            options = options ?? new Dictionary<string, object>();
            server.Server = options.GetSetting(Common.SettingServer, SyslogServerSettings.DefaultServer);
            server.Protocol = options.GetSetting(Common.SettingProtocol, SyslogServerSettings.DefaultProtocol);
            server.Secure = options.GetSetting(Common.SettingSecure, false);
            server.Port = options.GetSetting(Common.SettingPort, GetDefaultPort(server.Protocol, server.Secure));
            server.Header = options.GetSetting(Common.SettingHeader, SyslogServerSettings.DefaultHeader);
        }

        internal static int GetDefaultPort(ProtocolType protocol, bool secure)
        {
            if (protocol == ProtocolType.Udp)
            {
                return SyslogServerSettings.DefaultUdpPort;
            }

            return secure ? SyslogServerSettings.DefaultSecureTcpPort : SyslogServerSettings.DefaultTcpPort;
        }
    }
}
