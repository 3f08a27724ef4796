namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of the Sounds plugin and its settings view, read from Resources.resx beside this
    /// file.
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
                    resourceManager = new ResourceManager("SyroNor.DirectoryMonitor.Plugin.Sounds.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string PLUGIN_NAME { get { return ResourceManager.GetString("PLUGIN_NAME", Culture); } }

        internal static string COULD_NOT_PLAY_SOUND { get { return ResourceManager.GetString("COULD_NOT_PLAY_SOUND", Culture); } }

        internal static string MSG_COULD_NOT_PLAY_SOUND { get { return ResourceManager.GetString("MSG_COULD_NOT_PLAY_SOUND", Culture); } }

        internal static string PLAYING_SOUND { get { return ResourceManager.GetString("PLAYING_SOUND", Culture); } }

        internal static string GROUP_SOUND { get { return ResourceManager.GetString("GROUP_SOUND", Culture); } }

        internal static string ENABLE { get { return ResourceManager.GetString("ENABLE", Culture); } }

        internal static string SOUND_FILE { get { return ResourceManager.GetString("SOUND_FILE", Culture); } }

        internal static string BROWSE { get { return ResourceManager.GetString("BROWSE", Culture); } }

        internal static string LOOP { get { return ResourceManager.GetString("LOOP", Culture); } }

        internal static string TEST { get { return ResourceManager.GetString("TEST", Culture); } }

        internal static string STOP { get { return ResourceManager.GetString("STOP", Culture); } }

        internal static string FILTER { get { return ResourceManager.GetString("FILTER", Culture); } }

        internal static string ERROR { get { return ResourceManager.GetString("ERROR", Culture); } }
    }
}
