using System.Collections.Generic;
using Growl.Connector;
using SyroNor.Utility;

namespace SyroNor.DirectoryMonitor.Plugin.Growl
{
    /// <summary>
    /// The feature id the Growl plugin and its views give the licence check.
    /// </summary>
    internal static class Feature
    {
        internal const int GrowlPlugin = 9;
    }

    internal static class Common
    {
        /// <summary>
        /// Keys of the folder's settings (Enabled) and of the plugin options (the Growl server).
        /// </summary>
        internal static class GrowlConfig
        {
            internal const string EnabledKey = "Enabled";

            internal const string ServerKey = "Server";

            internal const string PortKey = "Port";

            internal const string PasswordKey = "Password";

            internal const string DefaultServer = "localhost";

            internal const int DefaultPort = GrowlConnector.TCP_PORT;

            /// <summary>
            /// Whether Growl is configured: the plugin options last read or saved hold a server.
            /// </summary>
            internal static bool Enabled;

            /// <summary>
            /// Takes the plugin options as the current Growl configuration.
            /// </summary>
            internal static void Load(IDictionary<string, object> options)
            {
                Enabled = options.GetSetting(ServerKey, string.Empty).Trim().Length > 0;
            }
        }
    }
}
