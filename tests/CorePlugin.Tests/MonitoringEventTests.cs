using System;
using System.IO;
using SyroNor.Core.Plugin;
using Xunit;

namespace SyroNor.Tests
{
    public class MonitoringEventTests
    {
        [Fact]
        public void TheEventStoreKeysEventsByTheirValues()
        {
            var time = new DateTime(2020, 5, 6, 7, 8, 9);
            Func<MonitoringEventTypes, DateTime, MonitoringEventArgs> read = (type, when) =>
                new MonitoringEventArgs(false) { EventTime = when, DirectoryPath = "/w", EventType = type, FullPathFast = "/w/a.txt", FileName = "a.txt" };

            // The same row read twice is the same event; the unique code ignores the time only.
            Assert.Equal(read(MonitoringEventTypes.FileCreated, time).GetHashCode(), read(MonitoringEventTypes.FileCreated, time).GetHashCode());
            Assert.NotEqual(read(MonitoringEventTypes.FileCreated, time).GetHashCode(), read(MonitoringEventTypes.FileCreated, time.AddSeconds(1)).GetHashCode());
            Assert.Equal(read(MonitoringEventTypes.FileCreated, time).GetUniqueCode(), read(MonitoringEventTypes.FileCreated, time.AddSeconds(1)).GetUniqueCode());
            Assert.NotEqual(read(MonitoringEventTypes.FileCreated, time).GetUniqueCode(), read(MonitoringEventTypes.FileDeleted, time).GetUniqueCode());
        }

        [Fact]
        public void AMonitorsFilterHoldsTheFileAndDirectoryKindsAndEachKindHasItsName()
        {
            // As the monitor's settings are read (Created, Directories) and written (OnFileCreated, OnDirectoryCreated).
            MonitoringEventTypes filter = MonitoringEventTypes.Created | MonitoringEventTypes.Directories;
            Assert.True(filter.HasFlag(MonitoringEventTypes.FileCreated));
            Assert.True(filter.HasFlag(MonitoringEventTypes.DirectoryCreated));
            Assert.False(filter.HasFlag(MonitoringEventTypes.DirectoryDeleted));

            Assert.Equal(MonitoringEventTypes.DirectoryCreated, MonitoringEventTypes.DirectoryAddedEvent);
            Assert.Equal("New", MonitoringEventTypes.FileCreated.GetDescription());
            Assert.Equal("New directory", MonitoringEventTypes.DirectoryAddedEvent.GetDescription());
            Assert.Equal("Inactive", MonitoringEventTypes.Inactivity.GetDescription());
        }
    }
}
