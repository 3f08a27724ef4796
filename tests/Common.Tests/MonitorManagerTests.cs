using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using SyroNor.Core.Monitoring;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using Xunit;

namespace SyroNor.Tests
{
    public class MonitorManagerTests
    {
        [Fact]
        public void TheMonitorListLastsToTheNextStart()
        {
            PathHelper paths = TestProgram.NewPaths();
            string kept = TestProgram.NewFolder();
            Guid keptId;
            using (var manager = new MonitorManager(paths, null, null))
            {
                Assert.Empty(manager.Load());
                keptId = manager.Add(kept).Id;
                FileSystemMonitor removed = manager.Add(TestProgram.NewFolder());
                Assert.True(manager.Remove(removed.Id, true));
                manager.Save();
            }

            // The declaration names the encoding the file is in, so a reader that follows it reads the file.
            Assert.Equal("utf-8", XDocument.Load(paths.MonitoringSettingsFile).Declaration.Encoding);
            using (var manager = new MonitorManager(paths, null, null))
            {
                FileSystemMonitor monitor = manager.Load().Single();
                Assert.Equal(keptId, monitor.Id);
                Assert.Equal(kept, manager.GetDirectoryPathFromId(keptId));
            }

            // A list written before, whose declaration named utf-16, still reads.
            File.WriteAllText(paths.MonitoringSettingsFile, File.ReadAllText(paths.MonitoringSettingsFile).Replace("encoding=\"utf-8\"", "encoding=\"utf-16\""));
            using (var manager = new MonitorManager(paths, null, null))
            {
                Assert.Equal(keptId, manager.Load().Single().Id);
            }
        }

        [Fact]
        public void ASettingsFileWrittenElsewhereIsReloaded()
        {
            PathHelper paths = TestProgram.NewPaths();
            using (var reloaded = new ManualResetEventSlim())
            using (var watching = new MonitorManager(paths, () => reloaded.Set(), null))
            using (var writing = new MonitorManager(paths, null, null))
            {
                watching.Load();
                writing.Add(TestProgram.NewFolder());
                writing.Save();
                Assert.True(reloaded.Wait(TimeSpan.FromSeconds(15)));
            }
        }

        [Fact]
        public void APluginInThePluginsFolderReceivesTheFolderEvents()
        {
            PathHelper paths = TestProgram.NewPaths();
            File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(PathHelper.PluginsDirectory, "Common.Tests.Plugin.dll"), true);
            string folder = TestProgram.NewFolder();
            string file = Path.Combine(folder, "new.txt");
            using (var hostSaw = new ManualResetEventSlim())
            using (var manager = new MonitorManager(paths, null, null))
            {
                Assert.IsType<TestPlugin>(manager.SystemPlugins.Single());
                manager.Add(folder, (s, e) => { if (e.FullPath == file) hostSaw.Set(); }, null);
                manager.CheckAvailability();
                File.WriteAllText(file, "abc");

                Assert.True(hostSaw.Wait(TimeSpan.FromSeconds(15)), "the host's handler got no event");
                Assert.True(SpinWait.SpinUntil(() => TestPlugin.Received.Any(e => e.FullPath == file && e.EventType.HasFlag(MonitoringEventTypes.Created)), TimeSpan.FromSeconds(15)), "the plugin got no event");
            }
        }
    }
}
