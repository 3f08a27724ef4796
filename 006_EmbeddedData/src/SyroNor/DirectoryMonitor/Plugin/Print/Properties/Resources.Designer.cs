namespace SyroNor.DirectoryMonitor.Plugin.Print.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of the Print plugin, read from Resources.resx beside this file.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("SyroNor.DirectoryMonitor.Plugin.Print.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string PLUGIN_NAME { get { return ResourceManager.GetString("PLUGIN_NAME", Culture); } }

        internal static string ERROR_PRINTING_NOT_AVAILABLE { get { return ResourceManager.GetString("ERROR_PRINTING_NOT_AVAILABLE", Culture); } }

        internal static string ERROR_PRINTER_NOT_ALLOWED { get { return ResourceManager.GetString("ERROR_PRINTER_NOT_ALLOWED", Culture); } }
    }
}
