/*
 * Holds the plugin's setting key names and one shared default server settings object. It also
 * builds a default message format once, when the type loads, from the macro values.
 */
using System.Globalization;
using SyroNor.Core.Plugin;
using DebugDetection;
using PluginHelpers;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog
{
	internal static class Common
	{
		
		internal static string SharedPluginName = "Syslog";
		
		internal static string SettingEnabled = "Enabled";
		
		internal static string SettingServer = "Server";
		
		internal static string SettingPort = "Port";
		
		internal static string SettingProtocol = "Protocol";
		
		internal static string SettingSecure = "Secure";
		
		internal static string SettingHeader = "Header";
		
		internal static string SettingFacility = "Facility";
		
		internal static string SettingLevel = "Level";
		
		internal static string SettingMessageFormat = "MessageFormat";
		
		internal static readonly string DefaultMessageFormat = CreateDefaultMessageFormat();
		internal static readonly SyslogServerSettings ServerSettings = new SyslogServerSettings();
		
		/// <summary>
		/// Allocates an array sized by IntConstants and writes the five macro values at indices
		/// also taken from it. Slots left unset stay null, which string.Format renders as empty
		/// text.
		/// </summary>
		private static object[] CreateMessageFormatArguments()
		{
			object[] arguments = ObjectArrayFactory.Create(IntConstants.GetValue(0));
			if (arguments.Length == 0)
			{
				// The slots' count and places come from the number table; without it there is no default.
				return null;
			}

			arguments[IntConstants.GetValue(4)] = Macros.MacroEvent;
			arguments[IntConstants.GetValue(8)] = Macros.MacroDate;
			arguments[IntConstants.GetValue(12)] = Macros.MacroTime;
			arguments[IntConstants.GetValue(16)] = Macros.MacroFullFile;
			arguments[IntConstants.GetValue(20)] = Macros.MacroUser;
			return arguments;
		}

		private static string CreateDefaultMessageFormat()
		{
			object[] arguments = CreateMessageFormatArguments();
			// The format uses placeholders {0} to {9}, so string.Format throws FormatException if
			// the array has fewer than ten elements. A null array gives a null default.
			return arguments == null ? null : string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"; {2}=\"{3}\"; {4}=\"{5}\"; {6}=\"{7}\"; {8}=\"{9}\"", arguments);
		}
	}
}
