using System;
using System.IO;
using System.Linq;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using Xunit;

namespace SyroNor.Tests
{
    public class EventsManagerTests
    {
        static MonitoringEventArgs NewEvent(string fullPath, MonitoringEventTypes type, DateTime time)
        {
            return new MonitoringEventArgs(false)
            {
                EventTime = time,
                DirectoryPath = Path.GetDirectoryName(fullPath),
                EventType = type,
                FullPathFast = fullPath,
                FileName = Path.GetFileName(fullPath),
                FileSize = 3
            };
        }

        [Fact]
        public void ANewDatabaseKeepsTheEventsForTheNextStart()
        {
            PathHelper paths = TestProgram.NewPaths();
            DateTime time = new DateTime(2024, 5, 6, 7, 8, 9, 123);
            MonitoringEventArgs renamed = NewEvent("/data/b.txt", MonitoringEventTypes.FileRenamed, time);
            renamed.OldFullPath = "/data/a.txt";
            renamed.User = new UserInformation("ann", "pc1", "10.0.0.1", "editor");

            using (var events = new EventsManager(paths))
            {
                Assert.True(events.Save(renamed));
            }

            using (var events = new EventsManager(paths))
            {
                MonitoringEventArgs back = events.Load().Single();
                Assert.Equal(time, back.EventTime);
                Assert.Equal(MonitoringEventTypes.FileRenamed, back.EventType);
                Assert.Equal("/data/b.txt", back.FullPath);
                Assert.Equal("a.txt", back.OldFileName);
                Assert.Equal("ann", back.User.UserName);
                Assert.Equal(renamed.GetHashCode(), back.GetHashCode());
            }
        }

        [Fact]
        public void OnlyRepeatsOfTheSameFileWithinASecondAreLeftOutOfTheDatabase()
        {
            PathHelper paths = TestProgram.NewPaths();
            DateTime time = DateTime.Now;
            using (var events = new EventsManager(paths))
            {
                Assert.True(events.Save(NewEvent("/data/a.txt", MonitoringEventTypes.FileCreated, time)));
                Assert.True(events.Save(NewEvent("/data/b.txt", MonitoringEventTypes.FileCreated, time.AddMilliseconds(100))));
                Assert.False(events.Save(NewEvent("/data/a.txt", MonitoringEventTypes.FileChanged, time.AddMilliseconds(200))));
                Assert.True(events.Save(NewEvent("/data/a.txt", MonitoringEventTypes.FileChanged, time.AddSeconds(2))));

                MonitoringEventArgs synthetic = NewEvent("/data/c.txt", MonitoringEventTypes.FileChanged, time);
                synthetic.IsSyntheticEvent = true;
                Assert.True(events.Save(synthetic));
                MonitoringEventArgs later = NewEvent("/data/c.txt", MonitoringEventTypes.FileChanged, time.AddSeconds(3));
                later.IsSyntheticEvent = true;
                Assert.True(events.Save(later));

                Assert.Equal(6, events.Events.Count());
            }

            using (var events = new EventsManager(paths))
            {
                Assert.Equal(5, events.Load().Count());
            }
        }

        [Fact]
        public void MemoryIsTrimmedBelowMaxEventsWhileTheDatabaseKeepsAll()
        {
            PathHelper paths = TestProgram.NewPaths();
            DateTime time = DateTime.Now;
            using (var events = new EventsManager(paths))
            {
                for (int i = 0; i <= EventsManager.MaxEvents; i++)
                {
                    events.Save(NewEvent("/data/f" + i + ".txt", MonitoringEventTypes.FileCreated, time.AddSeconds(i)));
                }

                Assert.Equal(EventsManager.MaxEvents - EventsManager.MaxEvents / 10, events.Events.Count());
            }

            using (var events = new EventsManager(paths))
            {
                Assert.Equal(EventsManager.MaxEvents + 1, events.Load().Count());
            }
        }
    }
}
