using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.TextLog;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
using Xunit;

namespace SyroNor.Tests
{
    public class TextLogTests
    {
        static MonitoringEventArgs Event(MonitoringEventTypes type, string path)
        {
            return new MonitoringEventArgs(true) { EventType = type, FullPath = path, EventTime = new DateTime(2024, 5, 3, 14, 7, 9) };
        }

        [Fact]
        public void EachEventIsOneFormattedLineBelowTheHeaderInTheFileOfTheRollPeriod()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string path = Path.Combine(folder, "events.log");
            var plugin = new TextLogPlugin();
            // Settings come back from the settings file as strings.
            plugin.LoadSettings(Guid.NewGuid(), new Dictionary<string, object>
                {
                    { "LogFilePath", path },
                    { "TimeStamp", "HourlyRoll" },
                    { "OutputTextFormat", "<%Date%> <%Time%>|<%File%>|<%FullFile%>" },
                    { "Header", "  Date Time|File|Path " }
                }, null);

            // The settings view leaves an empty file when it checks the path; it still gets the header.
            string written = Common.GetLogFileName(path, TimestampType.HourlyRoll);
            Directory.CreateDirectory(folder);
            File.WriteAllText(written, string.Empty);
            plugin.HandleEvent(Event(MonitoringEventTypes.Created, "/data/a.txt"));
            plugin.HandleEvent(Event(MonitoringEventTypes.Deleted, "/data/b.txt"));

            Assert.Equal(new[] { "Date Time|File|Path", "2024-05-03 14:07:09|a.txt|/data/a.txt", "2024-05-03 14:07:09|b.txt|/data/b.txt" }, File.ReadAllLines(written));
            Assert.Single(Directory.GetFiles(folder));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheRollPeriodIsPutBetweenFileNameAndExtension()
        {
            var when = new DateTime(2024, 5, 3, 14, 7, 9);
            string path = Path.Combine("logs", "events.log");
            Assert.Equal(path, Common.GetLogFileName(path, TimestampType.None, when));
            Assert.Equal(Path.Combine("logs", "events_20240503-14.log"), Common.GetLogFileName(path, TimestampType.HourlyRoll, when));
            Assert.Equal(Path.Combine("logs", "events_20240503.log"), Common.GetLogFileName(path, TimestampType.DailyRoll, when));
            Assert.Equal(Path.Combine("logs", "events_2024W18.log"), Common.GetLogFileName(path, TimestampType.Weekly, when));
            Assert.Equal(Path.Combine("logs", "events_202405.log"), Common.GetLogFileName(path, TimestampType.Monthly, when));
            Assert.Equal(string.Empty, Common.GetLogFileName("  ", TimestampType.DailyRoll, when));
        }

        [Fact]
        public void TheSettingsViewRefusesAPathWithoutFileName()
        {
            var settings = new Dictionary<string, object> { { "LogFilePath", Path.GetTempPath() + Path.DirectorySeparatorChar } };
            using (var view = new TextLogSettingsView(null, settings))
            {
                Assert.False(view.ValidateChildren(ValidationConstraints.None));
                var box = (TextBox)view.Controls.Find("textBoxLogPath", true).Single();
                box.Text = Path.Combine(Path.GetTempPath(), "events.log");
                Assert.True(view.ValidateChildren(ValidationConstraints.None));
                Assert.Equal(Path.Combine(Path.GetTempPath(), "events.log"), view.GetSettings()["LogFilePath"]);
            }
        }

        [Fact]
        public void TheLogWindowLeavesOutTheFileNameOnlyWhenTheOptionsSaySo()
        {
            using (var view = new TextLogView())
            {
                var e = Event(MonitoringEventTypes.Created, "/data/a.txt");
                view.LoadSettings(new Dictionary<string, object> { { "IncludeFileName", "False" } });
                Assert.DoesNotContain("/data/a.txt", view.FormatLine(e));
                view.LoadSettings(new Dictionary<string, object> { { "IncludeFileName", "False" }, { "DisplayWithColorCodes", "False" } });
                Assert.Contains("/data/a.txt", view.FormatLine(e));
            }
        }
    }
}
