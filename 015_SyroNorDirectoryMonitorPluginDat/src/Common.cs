namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    internal static class Common
    {
        /// <summary>
        /// Shared name under which this plugin's settings are stored and read; changing it orphans
        /// settings saved under the old name.
        /// </summary>
        internal static string SharedPluginName = "Database";

        /// <summary>
        /// The key used to encrypt settings
        /// </summary>
        internal static string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        internal static string SettingInsertEnabled = "InsertEventData";

        /// <summary>
        /// These values are setting keys, not values; renaming one loses any setting already saved
        /// under the old key.
        /// </summary>
        internal static string SettingProvider = "DatabaseProvider";
        internal static string SettingServer = "Server";
        internal static string SettingPort = "Port";
        internal static string SettingDatabase = "Database";
        internal static string SettingUseWindowsAuth = "UseWindowsAuth";
        internal static string SettingUserName = "UserName";
        internal static string SettingPassword = "Password";
        internal static string SettingFilePath = "FilePath";
        internal static string SettingSsl = "Ssl";
    }
}
