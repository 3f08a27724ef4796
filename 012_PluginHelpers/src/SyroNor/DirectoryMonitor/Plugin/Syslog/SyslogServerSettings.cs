/*
 * Serializable syslog server connection settings whose constructor fills every property from the
 * string and number tables.
 */
using System;
using System.Net.Sockets;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using DebugDetection;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog
{
	[Serializable()]
	public class SyslogServerSettings
	{
		public SyslogServerSettings()
		{
			// The static Default fields below are not read here, and Port is a single value not
			// chosen by Protocol.
			Server = StringTable.GetString(50);
			Port = IntConstants.GetValue(32);
			Protocol = (ProtocolType)IntConstants.GetValue(36);
			// Secure is true for any nonzero table value.
			Secure = IntConstants.GetValue(40) != 0;
			Header = (SyslogHeaderFormat)IntConstants.GetValue(44);
		}
		
		public static string DefaultServer = "127.0.0.1";
		
		public string Server { get; set; }
		
		public static int DefaultUdpPort = 514;
		public static int DefaultTcpPort = 601;
		public static int DefaultSecureTcpPort = 6514;
		
		public int Port { get; set; }
		
		public static ProtocolType DefaultProtocol = ProtocolType.Udp;
		
		public ProtocolType Protocol { get; set; }
		
		public bool Secure { get; set; }
		
		public static SyslogHeaderFormat DefaultHeader = SyslogHeaderFormat.Rfc3164;
		
		public SyslogHeaderFormat Header { get; set; }
	}
}
