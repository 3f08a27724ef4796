using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Plugin.Print;
using Xunit;

namespace SyroNor.Tests
{
    public class PrintTests
    {
        [Fact]
        public void WithoutALicenceTheEnabledPluginStaysOffQueuesNothingAndKeepsTheSavedQueue()
        {
            string oldLog = Log.FilePath;
            Log.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "activity.log");
            var id = Guid.NewGuid();
            EntryAssembly.Make();

            var paths = new PathHelper(id.ToString("N"));
            string queueFile = Path.Combine(paths.QueueDirectory, id.ToString(), "print_data_file.txt");
            string retryFile = Path.Combine(paths.FailureDirectory, id.ToString(), "unprintable_data_1.tmp");
            Directory.CreateDirectory(Path.GetDirectoryName(queueFile));
            Directory.CreateDirectory(Path.GetDirectoryName(retryFile));
            File.WriteAllText(queueFile, "/data/waiting.txt");
            File.WriteAllText(retryFile, "/data/failed.txt");
            try
            {
                using (var plugin = new PrintPluginExport(paths))
                {
                    plugin.LoadSettings(id, new Dictionary<string, object> { { "Enabled", "True" }, { "PrinterName", "Office" } }, null);
                    Assert.False(plugin.Enabled);

                    plugin.HandleEvent(new MonitoringEventArgs(true) { EventType = MonitoringEventTypes.Created, FullPath = "/data/new.txt" });
                }

                Assert.Equal("/data/waiting.txt", File.ReadAllText(queueFile));
                Assert.True(File.Exists(retryFile));
                Assert.Contains("DirectoryMonitor.Plugin.Print is not licensed", File.ReadAllText(Log.FilePath));
            }
            finally
            {
                Log.FilePath = oldLog;
                Directory.Delete(Path.Combine("Settings", id.ToString("N")), true);
            }
        }

        [Fact]
        public void TheRegisteredPrintCommandGetsTheFileInPlaceOfPercentOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "print.sh");
            string printed = Path.Combine(folder, "printed.txt");
            File.WriteAllText(script, "printf '%s|' \"$@\" > '" + printed + "'\n");
            string document = Path.Combine(folder, "report one.dmtest");
            File.WriteAllText(document, "hello");
            string extension = ".dmtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            File.Move(document, document = Path.ChangeExtension(document, extension));
            string type = "DirectoryMonitorTest" + extension;

            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(extension))
            {
                key.SetValue(string.Empty, type);
            }

            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(type + "\\shell\\Print\\command"))
            {
                key.SetValue(string.Empty, "\"/bin/sh\" \"" + script + "\" /p \"%1\" %*");
            }

            try
            {
                using (var plugin = new PrintPluginExport())
                {
                    Assert.True(plugin.PrintFile(document, string.Empty, true));

                    // An extension key without a default value names no type, so no command is found.
                    using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(extension))
                    {
                        key.DeleteValue(string.Empty);
                    }

                    Assert.Throws<InvalidOperationException>(() => plugin.PrintFile(document, string.Empty, true));
                }

                Assert.Equal(document + "|", File.ReadAllText(printed));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(type);
                Registry.ClassesRoot.DeleteSubKeyTree(extension);
                Directory.Delete(folder, true);
            }
        }
    }
}
