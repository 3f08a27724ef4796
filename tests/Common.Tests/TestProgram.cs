using System;
using System.IO;
using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.Tests
{
    /// <summary>The test assembly as the program: its folder holds Settings/, AppSettings/ and Plugins/.</summary>
    public static class TestProgram
    {
        /// <summary>A PathHelper of its own settings instance, so tests don't share files.</summary>
        public static PathHelper NewPaths()
        {
            EntryAssembly.Make();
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
