/*
 * Keeps the plugin's shared name and the key strings for its two settings in one internal static
 * class.
 */
using System.Windows.Forms;

using SyroNor.DirectoryMonitor.Common;

using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Data;

using Alphaleonis.Win32.Filesystem;

namespace SyroNor.DirectoryMonitor.Plugin.GridLog
{
	internal static class Common
	{
		internal static string SharedPluginName = "Grid Log";
		/// <summary>
		/// Each setting key's value equals its own field name.
		/// </summary>
		internal static string SettingGridLayout = "SettingGridLayout";
		internal static string SettingRestoreLogSize = "SettingRestoreLogSize";
	}
}
