using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SyroNor.Utility;
using Xunit;

namespace SyroNor.Tests
{
    public class HelperTests
    {
        [Fact]
        public void WaitForFileLockGivesUpWithinItsTimeoutOnAHeldFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    Assert.False(FileLockHelper.WaitForFileLock(path, 2));
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(4));
                }

                Stopwatch free = Stopwatch.StartNew();
                Assert.True(FileLockHelper.WaitForFileLock(path, 3));
                Assert.True(free.Elapsed < TimeSpan.FromSeconds(1));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SettingsReadFromTheSettingsFileConvertToTheirTypes()
        {
            IDictionary<string, object> settings = XmlSerializerHelper.SettingsFromXml(
                "Database",
                "<Monitor><Database Enabled=\"True\" Port=\"1433\" Kind=\"Friday\" Server=\"db\" /></Monitor>");

            Assert.True(settings.GetSetting("Enabled", false));
            Assert.Equal(1433, settings.GetSetting("Port", 1));
            Assert.Equal(DayOfWeek.Friday, settings.GetSetting("Kind", DayOfWeek.Monday));
            Assert.Equal("db", settings.GetSetting("Server", string.Empty));
            Assert.Equal(7, settings.GetSetting("Missing", 7));
        }
    }
}
