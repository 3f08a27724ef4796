/*
 * Serializable per-directory syslog options: facility, level and an optional message format.
 */
using System;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using DebugDetection;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog
{
	[Serializable()]
	public class SyslogDirectorySettings
	{
		public SyslogDirectorySettings()
		{
			// Facility and Level start from IntConstants, not from DefaultFacility and
			// DefaultLevel, and MessageFormat stays null.
			Facility = (SyslogFacility)IntConstants.GetValue(24);
			Level = (SyslogLevel)IntConstants.GetValue(28);
		}
		
		public static SyslogFacility DefaultFacility = SyslogFacility.User;
		
		public SyslogFacility Facility { get; set; }
		
		public static SyslogLevel DefaultLevel = SyslogLevel.Notice;
		
		public SyslogLevel Level { get; set; }
		
		public string MessageFormat { get; set; }
	}
}
