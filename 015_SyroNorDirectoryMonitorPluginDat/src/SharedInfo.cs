namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// Values the plugin and its settings view share.
    /// </summary>
    internal static class SharedInfo
    {
        /// <summary>
        /// Key of the password's encryption in the settings file (Common.EncryptionKey).
        /// </summary>
        internal static string HashId
        {
            get { return Common.EncryptionKey; }
        }

        /// <summary>
        /// This plugin's licence features count from here; the plugin itself is the first.
        /// </summary>
        internal const int FeatureIdBase = 10;
    }

    /// <summary>
    /// Default database settings.
    /// </summary>
    internal static class MonitorConstants
    {
        /// <summary>
        /// The database used when the settings name none.
        /// </summary>
        internal const string DatabaseName = "DirectoryMonitor";
    }

    /// <summary>
    /// Texts of the database providers' errors and log lines.
    /// </summary>
    internal static class Strings
    {
        internal const string CarriageReturn = "\r";
        internal const string Newline = "\n";
        internal const string PortArgName = "value";
        internal const string PortArgMsg = "The port {0} is outside the range 0 to {1}.";
        internal const string PluginNotSet = "The {0} database provider has no connection settings.";
        internal const string PluginNotConfigured = "Could not set up the database {0} on {1}{2}.";
        internal const string PortSuffix = ":{0}";
    }
}
