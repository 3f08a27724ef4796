using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading;
using SyroNor.Core.Monitoring;
using SyroNor.Core.Plugin;
using SyroNor.Utility;
using Xunit;

namespace Monitoring.Tests
{
    public class FileSystemMonitorTests : IDisposable
    {
        private readonly string folder;
        private readonly List<IDisposable> owned = new List<IDisposable>();

        public FileSystemMonitorTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "monitor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            owned.ForEach(o => o.Dispose());
            Directory.Delete(folder, true);
        }

        // As MonitorManager.Add does: compose the monitor's plugins with MEF, give it a snapshot file.
        private FileSystemMonitor Compose(FileSystemMonitor monitor, params Type[] plugins)
        {
            var container = new CompositionContainer(new TypeCatalog(plugins));
            owned.Add(container);
            owned.Add(monitor);
            AttributedModelServices.SatisfyImportsOnce(container, monitor);
            monitor.SnapshotFile = Path.Combine(folder, "snapshots", Guid.NewGuid() + ".dbsnap");
            monitor.SettingsDirectory = folder;
            return monitor;
        }

        private FileSystemMonitor CreateMonitor(string path, params Type[] plugins)
        {
            return Compose(new FileSystemMonitor(path), plugins);
        }

        private static MonitoringEventArgs WaitFor(RecordingPlugin plugin, Func<MonitoringEventArgs, bool> match)
        {
            for (var i = 0; i < 100; i++)
            {
                var found = plugin.Events.FirstOrDefault(match);
                if (found != null)
                {
                    return found;
                }

                Thread.Sleep(100);
            }

            Console.WriteLine(string.Join("\n", plugin.Events.Select(e => e.EventType + " " + e.FullPath + " " + e.OldFullPath)));
            return null;
        }

        [Fact]
        public void EventsOfAWatchedFolderReachTheImportedPlugin()
        {
            var watched = Path.Combine(folder, "watched");
            Directory.CreateDirectory(watched);
            var monitor = CreateMonitor(watched, typeof(RecordingPlugin));
            var plugin = monitor.MonitorPlugins.OfType<RecordingPlugin>().Single();
            var raised = new List<MonitoringEventArgs>();
            monitor.MonitoringEvent += (s, e) => { lock (raised) raised.Add(e); };
            var before = DateTime.Now.AddSeconds(-1);

            Assert.True(monitor.StartMonitoring());
            Assert.True(monitor.Enabled);

            var file = Path.Combine(watched, "a.txt");
            File.WriteAllText(file, "one");
            var created = WaitFor(plugin, e => e.EventType == MonitoringEventTypes.Created && e.FullPath == file);
            Assert.NotNull(created);
            Assert.Equal("a.txt", created.FileName);
            Assert.InRange(created.EventTime, before, DateTime.Now.AddSeconds(1));

            Thread.Sleep(1100);
            File.AppendAllText(file, " two");
            Assert.NotNull(WaitFor(plugin, e => e.EventType == MonitoringEventTypes.Changed && e.FullPath == file));

            var renamed = Path.Combine(watched, "b.txt");
            File.Move(file, renamed);
            var rename = WaitFor(plugin, e => e.EventType == MonitoringEventTypes.Renamed);
            Assert.NotNull(rename);
            Assert.Equal(renamed, rename.FullPath);
            Assert.Equal("b.txt", rename.FileName);
            Assert.Equal(file, rename.OldFullPath);
            Assert.Equal("a.txt", rename.OldFileName);
            Assert.DoesNotContain(plugin.Events, e => e.EventType == MonitoringEventTypes.Created && e.FullPath == renamed);

            File.Delete(renamed);
            var deleted = WaitFor(plugin, e => e.EventType == MonitoringEventTypes.Deleted && e.FullPath == renamed);
            Assert.NotNull(deleted);
            Assert.Equal("b.txt", deleted.FileName);

            // Subscribers (the host) get the same event, just after the plugins.
            Func<bool> subscriberGotIt = () => { lock (raised) return raised.Contains(deleted); };
            for (var i = 0; i < 20 && !subscriberGotIt(); i++) Thread.Sleep(100);
            lock (raised) Assert.Contains(deleted, raised);
            Assert.True(monitor.StopMonitoring(false));
            Assert.False(monitor.Enabled);
        }

        [Fact]
        public void AFailingPluginRaisesPluginErrorAndTheOthersStillGetTheEvent()
        {
            var monitor = CreateMonitor(folder, typeof(RecordingPlugin), typeof(FailingPlugin));
            var errors = new List<PluginErrorEventArgs>();
            monitor.PluginError += (s, e) => { lock (errors) errors.Add(e); };
            Assert.True(monitor.StartMonitoring());

            File.WriteAllText(Path.Combine(folder, "c.txt"), "x");

            Assert.NotNull(WaitFor(monitor.MonitorPlugins.OfType<RecordingPlugin>().Single(), e => e.FileName == "c.txt"));
            Thread.Sleep(300);
            lock (errors) Assert.IsType<InvalidOperationException>(errors.First().Exception);
        }

        [Fact]
        public void ExcludedPathsDoNotReachPlugins()
        {
            var monitor = CreateMonitor(folder, typeof(RecordingPlugin));
            monitor.ExcludePatterns.Add("*.tmp");
            var plugin = monitor.MonitorPlugins.OfType<RecordingPlugin>().Single();
            Assert.True(monitor.StartMonitoring());

            File.WriteAllText(Path.Combine(folder, "skip.tmp"), "x");
            File.WriteAllText(Path.Combine(folder, "keep.txt"), "x");

            Assert.NotNull(WaitFor(plugin, e => e.FileName == "keep.txt"));
            Thread.Sleep(500);
            Assert.DoesNotContain(plugin.Events, e => e.FileName == "skip.tmp");
        }

        [Fact]
        public void WithUserDetectionOnEventsGoOnWithoutAUser()
        {
            var monitor = CreateMonitor(folder, typeof(RecordingPlugin));
            monitor.IncludeEventUser = true;
            Assert.True(monitor.StartMonitoring());

            File.WriteAllText(Path.Combine(folder, "d.txt"), "x");

            var created = WaitFor(monitor.MonitorPlugins.OfType<RecordingPlugin>().Single(), e => e.FileName == "d.txt");
            Assert.NotNull(created);
            Assert.Null(created.User);
        }

        [Fact]
        public void FilesCreatedAndChangedWhileTheMonitorWasOffAreReportedFromTheSnapshotAtStart()
        {
            var watched = Path.Combine(folder, "snap");
            Directory.CreateDirectory(watched);
            var kept = Path.Combine(watched, "kept.txt");
            File.WriteAllText(kept, "one");
            var first = CreateMonitor(watched, typeof(RecordingPlugin));
            first.UseSnapshots = true;
            var snapshotFile = first.SnapshotFile;
            Assert.True(first.StartMonitoring());
            for (var i = 0; i < 50 && !(File.Exists(snapshotFile) && new FileInfo(snapshotFile).Length > 0); i++)
            {
                Thread.Sleep(100);
            }

            first.Dispose(false);
            File.WriteAllText(Path.Combine(watched, "while-off.txt"), "x");
            File.AppendAllText(kept, " two");

            var second = CreateMonitor(watched, typeof(RecordingPlugin));
            second.UseSnapshots = true;
            second.SnapshotFile = snapshotFile;
            Assert.True(second.StartMonitoring());

            var created = WaitFor(second.MonitorPlugins.OfType<RecordingPlugin>().Single(), e => e.FileName == "while-off.txt");
            Assert.NotNull(created);
            Assert.Equal(MonitoringEventTypes.Created, created.EventType);
            Assert.True(created.IsSyntheticEvent);
            var changed = WaitFor(second.MonitorPlugins.OfType<RecordingPlugin>().Single(), e => e.FullPath == kept);
            Assert.NotNull(changed);
            Assert.Equal(MonitoringEventTypes.Changed, changed.EventType);

            // A change the watcher reports is no delete for the next snapshot.
            Thread.Sleep(1100);
            File.AppendAllText(kept, " three");
            Assert.NotNull(WaitFor(second.MonitorPlugins.OfType<RecordingPlugin>().Single(), e => e.FullPath == kept && !e.IsSyntheticEvent));
            second.TakeSnapshot();
            Thread.Sleep(1000);
            Assert.DoesNotContain(second.MonitorPlugins.OfType<RecordingPlugin>().Single().Events, e => e.FullPath == kept && e.EventType == MonitoringEventTypes.Deleted);
        }

        [Fact]
        public void AListOfTwoMonitorsWrittenAndReadBackKeepsBothWithTheirPluginSettings()
        {
            var first = CreateMonitor(Path.Combine(folder, "one"), typeof(RecordingPlugin));
            first.Description = "first";
            first.IncludePatterns.Add("*.log");
            first.InactivityTime = TimeSpan.FromMinutes(5);
            first.MonitorPlugins.OfType<RecordingPlugin>().Single().Settings = new Dictionary<string, object> { { "Target File", "one.log" }, { "Lines", 10 } };
            var second = Compose(new FileSystemMonitor(Path.Combine(folder, "two")), typeof(RecordingPlugin));
            second.EventTypes = MonitoringEventTypes.Deleted;
            second.MonitorPlugins.OfType<RecordingPlugin>().Single().Settings = new Dictionary<string, object> { { "Target File", "two.log" } };

            // As MonitorManager.Save and Load do.
            var xml = XmlSerializerHelper.ToXml(new List<FileSystemMonitor> { first, second });
            var read = XmlSerializerHelper.FromXml<FileSystemMonitor>(xml).ToList();

            Assert.Equal(2, read.Count);
            foreach (var monitor in read)
            {
                Compose(monitor, typeof(RecordingPlugin));
                foreach (var plugin in monitor.MonitorPlugins)
                {
                    monitor.LoadPluginSettings(plugin.PluginName, new Dictionary<string, object>(), new Dictionary<string, object>());
                }
            }

            Assert.Equal(first.Id, read[0].Id);
            Assert.Equal(first.PathToMonitor, read[0].PathToMonitor);
            Assert.Equal("first", read[0].Description);
            Assert.Equal(first.EventTypes, read[0].EventTypes);
            Assert.Equal(new[] { "*.log" }, read[0].IncludePatterns);
            Assert.Equal(TimeSpan.FromMinutes(5), read[0].InactivityTime);
            var firstPlugin = read[0].MonitorPlugins.OfType<RecordingPlugin>().Single();
            Assert.Equal(read[0].Id, firstPlugin.LoadedFor);
            Assert.Equal("one.log", firstPlugin.Settings["Target File"]);
            Assert.Equal("10", firstPlugin.Settings["Lines"]);

            Assert.Equal(second.Id, read[1].Id);
            Assert.Equal(second.PathToMonitor, read[1].PathToMonitor);
            Assert.Equal(MonitoringEventTypes.Deleted, read[1].EventTypes);
            Assert.Equal("two.log", read[1].MonitorPlugins.OfType<RecordingPlugin>().Single().Settings["Target File"]);
        }
    }
}
