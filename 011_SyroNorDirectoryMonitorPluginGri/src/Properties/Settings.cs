namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Properties
{
    using System.Configuration;

    /// <summary>
    /// The GridLog view's settings, in the form the settings designer writes: the defaults below
    /// apply unless the application's configuration gives other values.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Whether the view takes events.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool Enabled
        {
            get { return (bool)this["Enabled"]; }
        }

        /// <summary>How many past events are restored at start-up.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("5000")]
        public int RestoreLogSize
        {
            get { return (int)this["RestoreLogSize"]; }
        }

        /// <summary>The restore size used when RestoreLogSize is zero or less; the grid is also trimmed above it.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("5000")]
        public int DefaultRestoreLogSize
        {
            get { return (int)this["DefaultRestoreLogSize"]; }
        }

        /// <summary>Whether the grid shows its summary row.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowSummaryRow
        {
            get { return (bool)this["ShowSummaryRow"]; }
        }

        /// <summary>The file (in the application settings folder) that keeps the grid's layout.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("GridLogLayout.xml")]
        public string GridLayoutFile
        {
            get { return (string)this["GridLayoutFile"]; }
        }

        /// <summary>The program that opens a folder or file.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("explorer.exe")]
        public string EXPLORER_APP
        {
            get { return (string)this["EXPLORER_APP"]; }
        }
    }
}
