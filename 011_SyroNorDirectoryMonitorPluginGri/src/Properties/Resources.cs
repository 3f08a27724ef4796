namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of the GridLog plugin, read from Resources.resx beside this file, and the menu and
    /// button images (blank placeholders: no image ships with the plugin).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;
        private static Bitmap rowImage;
        private static Bitmap copyImage;
        private static Bitmap cutImage;
        private static Bitmap expandImage;
        private static Bitmap collapseImage;
        private static Bitmap lockOpenImage;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string CHOOSE_GRID_COLUMNS { get { return ResourceManager.GetString("CHOOSE_GRID_COLUMNS", Culture); } }

        internal static string COLOR { get { return ResourceManager.GetString("COLOR", Culture); } }

        internal static string DIRECTORY { get { return ResourceManager.GetString("DIRECTORY", Culture); } }

        internal static string ERROR { get { return ResourceManager.GetString("ERROR", Culture); } }

        internal static string ERROR_WRITING_FILE { get { return ResourceManager.GetString("ERROR_WRITING_FILE", Culture); } }

        internal static string EVENT { get { return ResourceManager.GetString("EVENT", Culture); } }

        internal static string FILE_NAME { get { return ResourceManager.GetString("FILE_NAME", Culture); } }

        internal static string FILE_SIZE { get { return ResourceManager.GetString("FILE_SIZE", Culture); } }

        internal static string FILTER { get { return ResourceManager.GetString("FILTER", Culture); } }

        internal static string GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST { get { return ResourceManager.GetString("GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST", Culture); } }

        internal static string GRIDVIEW_ERROR_EXCEL_FILE_NAME_ALREADY_EXISTS { get { return ResourceManager.GetString("GRIDVIEW_ERROR_EXCEL_FILE_NAME_ALREADY_EXISTS", Culture); } }

        internal static string GRID_VIEW_COPY_ERROR { get { return ResourceManager.GetString("GRID_VIEW_COPY_ERROR", Culture); } }

        internal static string GROUPED { get { return ResourceManager.GetString("GROUPED", Culture); } }

        internal static string GROUP_BOX { get { return ResourceManager.GetString("GROUP_BOX", Culture); } }

        internal static string HIDE_GROUP_BOX { get { return ResourceManager.GetString("HIDE_GROUP_BOX", Culture); } }

        internal static string IP_ADDRESS { get { return ResourceManager.GetString("IP_ADDRESS", Culture); } }

        internal static string LOADING { get { return ResourceManager.GetString("LOADING", Culture); } }

        internal static string LOG_GRID_LAYOUT_ERROR { get { return ResourceManager.GetString("LOG_GRID_LAYOUT_ERROR", Culture); } }

        internal static string MACHINE_NAME { get { return ResourceManager.GetString("MACHINE_NAME", Culture); } }

        internal static string OLD_FILE_NAME { get { return ResourceManager.GetString("OLD_FILE_NAME", Culture); } }

        internal static string OLD_PATH { get { return ResourceManager.GetString("OLD_PATH", Culture); } }

        internal static string OLE_GGGG_MM_DD_HH_MM_SS { get { return ResourceManager.GetString("OLE_GGGG_MM_DD_HH_MM_SS", Culture); } }

        internal static string PATH { get { return ResourceManager.GetString("PATH", Culture); } }

        internal static string PLUGIN_NAME { get { return ResourceManager.GetString("PLUGIN_NAME", Culture); } }

        internal static string PROCESS { get { return ResourceManager.GetString("PROCESS", Culture); } }

        internal static string RESTORE_LOG_SUCCESS_TIME { get { return ResourceManager.GetString("RESTORE_LOG_SUCCESS_TIME", Culture); } }

        internal static string RESTORE_LOG_SUCCESS_TIME_GROUPED { get { return ResourceManager.GetString("RESTORE_LOG_SUCCESS_TIME_GROUPED", Culture); } }

        internal static string SHOW_GROUP_BOX { get { return ResourceManager.GetString("SHOW_GROUP_BOX", Culture); } }

        internal static string TIME { get { return ResourceManager.GetString("TIME", Culture); } }

        internal static string UNABLE_TO_START_PROCESS { get { return ResourceManager.GetString("UNABLE_TO_START_PROCESS", Culture); } }

        internal static string USER { get { return ResourceManager.GetString("USER", Culture); } }

        internal static Bitmap row
        {
            get { return rowImage ?? (rowImage = new Bitmap(16, 16)); }
        }

        internal static Bitmap copy
        {
            get { return copyImage ?? (copyImage = new Bitmap(16, 16)); }
        }

        internal static Bitmap cut
        {
            get { return cutImage ?? (cutImage = new Bitmap(16, 16)); }
        }

        internal static Bitmap expand
        {
            get { return expandImage ?? (expandImage = new Bitmap(16, 16)); }
        }

        internal static Bitmap collapse
        {
            get { return collapseImage ?? (collapseImage = new Bitmap(16, 16)); }
        }

        internal static Bitmap lock_open
        {
            get { return lockOpenImage ?? (lockOpenImage = new Bitmap(16, 16)); }
        }
    }
}
