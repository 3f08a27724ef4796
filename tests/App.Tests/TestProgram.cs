namespace SyroNor.DirectoryMonitor.Tests
{
    using System.IO;
    using SyroNor.DirectoryMonitor.Common;
    using SyroNor.Tests;

    /// <summary>The test assembly as the program: its folder holds AppSettings/ and Plugins/, with this assembly as a plugin.</summary>
    public static class TestProgram
    {
        private static readonly object Sync = new object();

        /// <summary>Makes this assembly the entry assembly, and the first time puts it in Plugins/.</summary>
        public static void Start()
        {
            lock (Sync)
            {
                if (EntryAssembly.Make())
                {
                    Directory.CreateDirectory(PathHelper.PluginsDirectory);
                    File.Copy(typeof(TestProgram).Assembly.Location, Path.Combine(PathHelper.PluginsDirectory, "App.Tests.Plugin.dll"), true);
                }
            }
        }
    }
}
