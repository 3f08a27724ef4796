namespace SyroNor.DirectoryMonitor.Plugin.TextLog.Properties
{
	using System.Drawing;
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strings of the TextLog plugin, read from Resources.resx beside this file.
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceManager;
		private static Bitmap editImage;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
				{
					resourceManager = new ResourceManager("SyroNor.DirectoryMonitor.Plugin.TextLog.Properties.Resources", typeof(Resources).Assembly);
				}

				return resourceManager;
			}
		}

		internal static CultureInfo Culture { get; set; }

		internal static string ERROR { get { return ResourceManager.GetString("ERROR", Culture); } }

		internal static string EXT_COULD_NOT_CREATE { get { return ResourceManager.GetString("EXT_COULD_NOT_CREATE", Culture); } }

		internal static string EXT_COULD_NOT_OPEN_FILE { get { return ResourceManager.GetString("EXT_COULD_NOT_OPEN_FILE", Culture); } }

		internal static string EXT_COULD_NOT_WRITE_TO_FILE { get { return ResourceManager.GetString("EXT_COULD_NOT_WRITE_TO_FILE", Culture); } }

		internal static string EXT_COULD_NOT_WRITE_TO_FILE_FORBIDDEN { get { return ResourceManager.GetString("EXT_COULD_NOT_WRITE_TO_FILE_FORBIDDEN", Culture); } }

		internal static string KILOBYTES { get { return ResourceManager.GetString("KILOBYTES", Culture); } }

		internal static string MSG_COULD_NOT_CREATE_FILE { get { return ResourceManager.GetString("MSG_COULD_NOT_CREATE_FILE", Culture); } }

		internal static string MSG_PROVIDE_FILE_NAME { get { return ResourceManager.GetString("MSG_PROVIDE_FILE_NAME", Culture); } }

		internal static string NEVER { get { return ResourceManager.GetString("NEVER", Culture); } }

		internal static string PLUGIN_NAME { get { return ResourceManager.GetString("PLUGIN_NAME", Culture); } }

		internal static string ZERO { get { return ResourceManager.GetString("ZERO", Culture); } }

		/// <summary>
		/// The macro editor button's image: a blank placeholder (no image ships with the plugin).
		/// </summary>
		internal static Bitmap edit
		{
			get { return editImage ?? (editImage = new Bitmap(16, 16)); }
		}
	}
}
