using System.Reflection;
using System.Runtime.InteropServices;
using DebugDetection;

[assembly: AssemblyProduct("SyroNor DirectoryMonitor")]
[assembly: Guid("BB2BF663-2B44-4339-8FC4-7DE34654C379")]
[assembly: AssemblyVersion("2.17.0")]
[assembly: AssemblyFileVersion("2.17.0")]
[assembly: AssemblyDescription("Plugin for DirectoryMonitor to send alert message via Syslog service.")]
[assembly: AssemblyTitle("Syslog Plugin")]
[assembly: AssemblyInfo("Syslog Plugin")]
