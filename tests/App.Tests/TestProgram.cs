namespace SyroNor.DirectoryMonitor.Tests
{
    using System;
    using System.IO;
    using System.Reflection;
    using SyroNor.DirectoryMonitor.Common;

    /// <summary>The test assembly as the program: its folder holds AppSettings/ and Plugins/, with this assembly as a plugin.</summary>
    public static class TestProgram
    {
        private static readonly object Sync = new object();

        public static void Main()
        {
        }

        /// <summary>Runs the (empty) Main once so that Assembly.GetEntryAssembly() is this assembly, and puts it in Plugins/.</summary>
        public static void Start()
        {
            lock (Sync)
            {
                if (Assembly.GetEntryAssembly() == null)
                {
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestProgram).Assembly.Location);
                    Directory.CreateDirectory(PathHelper.PluginsDirectory);
                    File.Copy(typeof(TestProgram).Assembly.Location, Path.Combine(PathHelper.PluginsDirectory, "App.Tests.Plugin.dll"), true);
                }
            }
        }
    }
}
