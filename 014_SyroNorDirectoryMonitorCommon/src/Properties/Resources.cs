namespace SyroNor.DirectoryMonitor.Common.Properties
{
    /// <summary>
    /// Names the plugins share with the host. (Added for the Database plugin's settings view, which
    /// reads the saved connections of other folders from the plugin settings file.)
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// File name of the plugin settings file in the user's settings folder
        /// (PathHelper.ExternalPluginSettingsFile).
        /// </summary>
        public static string SETTINGS_FILE_NAME
        {
            get { return "external-plugins.config"; }
        }
    }
}
