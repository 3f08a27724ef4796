using System;
using System.IO;
using System.Reflection;
using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.Tests
{
    /// <summary>The test assembly as the program: its folder holds Settings/, AppSettings/ and Plugins/.</summary>
    public static class TestProgram
    {
        static readonly object Sync = new object();

        public static void Main()
        {
        }

        /// <summary>Runs the (empty) Main once so that Assembly.GetEntryAssembly() is this assembly.</summary>
        public static void MakeEntryAssembly()
        {
            lock (Sync)
            {
                if (Assembly.GetEntryAssembly() == null)
                {
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestProgram).Assembly.Location);
                }
            }
        }

        /// <summary>A PathHelper of its own settings instance, so tests don't share files.</summary>
        public static PathHelper NewPaths()
        {
            MakeEntryAssembly();
            return new PathHelper(Guid.NewGuid().ToString("N"));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dm-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
