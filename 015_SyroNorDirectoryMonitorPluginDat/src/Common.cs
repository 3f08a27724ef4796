namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    internal static class Common
    {
        /// <summary>
        /// Shared name under which this plugin's settings are stored and read (the settings view's
        /// PluginName); changing it orphans settings saved under the old name.
        /// </summary>
        internal static string SharedPluginName = "DatabasePlugin";

        /// <summary>
        /// The key used to encrypt settings
        /// </summary>
        internal static string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        internal static string SettingInsertEnabled = "Enabled";

        /// <summary>
        /// These values are setting keys, not values, as the settings view writes them; renaming one
        /// loses any setting already saved under the old key.
        /// </summary>
        internal static string SettingProvider = "DatabaseType";
        internal static string SettingServer = "Server";
        internal static string SettingPort = "Port";
        internal static string SettingDatabase = "DatabaseName";
        internal static string SettingUseWindowsAuth = "UseWindowsAuth";
        internal static string SettingUserName = "Username";
        internal static string SettingPassword = "Password";
        internal static string SettingFilePath = "FilePath";
        internal static string SettingSsl = "Ssl";
    }
}
