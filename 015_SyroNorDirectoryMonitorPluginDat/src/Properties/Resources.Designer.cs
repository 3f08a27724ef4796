namespace SyroNor.DirectoryMonitor.Plugin.Database.Properties
{
	using System.Drawing;
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strings of the Database plugin, read from Resources.resx beside this file.
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceManager;
		private static Bitmap lockOpenImage;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
				{
					resourceManager = new ResourceManager("SyroNor.DirectoryMonitor.Plugin.Database.Properties.Resources", typeof(Resources).Assembly);
				}

				return resourceManager;
			}
		}

		internal static CultureInfo Culture { get; set; }

		internal static string PLUGIN_NAME { get { return ResourceManager.GetString("PLUGIN_NAME", Culture); } }

		internal static string WARNING { get { return ResourceManager.GetString("WARNING", Culture); } }

		internal static string ERROR { get { return ResourceManager.GetString("ERROR", Culture); } }

		internal static string SUCCESS { get { return ResourceManager.GetString("SUCCESS", Culture); } }

		internal static string MSG_WARNING_WINDOWS_AUTH { get { return ResourceManager.GetString("MSG_WARNING_WINDOWS_AUTH", Culture); } }

		internal static string MSG_SERVER_REQUIRED { get { return ResourceManager.GetString("MSG_SERVER_REQUIRED", Culture); } }

		internal static string MSG_FILE_PATH_REQUIRED { get { return ResourceManager.GetString("MSG_FILE_PATH_REQUIRED", Culture); } }

		internal static string MSG_ORACLE_SERVER_INVALID { get { return ResourceManager.GetString("MSG_ORACLE_SERVER_INVALID", Culture); } }

		internal static string MSG_DATABASE_REQUIRED { get { return ResourceManager.GetString("MSG_DATABASE_REQUIRED", Culture); } }

		internal static string MSG_CREATE_DATABASE_SUCCESSFUL { get { return ResourceManager.GetString("MSG_CREATE_DATABASE_SUCCESSFUL", Culture); } }

		internal static string MSG_CREATE_DATABASE_FAILED { get { return ResourceManager.GetString("MSG_CREATE_DATABASE_FAILED", Culture); } }

		internal static string MSG_CONNECTION_SUCCESSFUL { get { return ResourceManager.GetString("MSG_CONNECTION_SUCCESSFUL", Culture); } }

		internal static string MSG_CONNECTION_FAILED { get { return ResourceManager.GetString("MSG_CONNECTION_FAILED", Culture); } }

		internal static string HOST_NAME_IP { get { return ResourceManager.GetString("HOST_NAME_IP", Culture); } }

		internal static string HOST_NAME_IP_SERVICE { get { return ResourceManager.GetString("HOST_NAME_IP_SERVICE", Culture); } }

		internal static string ACCESS_DATABASE_SUFFIX { get { return ResourceManager.GetString("ACCESS_DATABASE_SUFFIX", Culture); } }

		/// <summary>
		/// The unlock button's image: a blank placeholder (no image ships with the plugin).
		/// </summary>
		internal static Bitmap lock_open
		{
			get { return lockOpenImage ?? (lockOpenImage = new Bitmap(16, 16)); }
		}
	}
}
