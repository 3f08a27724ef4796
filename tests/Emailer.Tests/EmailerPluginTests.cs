using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.Emailer;
using Xunit;

namespace SyroNor.Tests
{
    public class EmailerPluginTests
    {
        static EmailerPlugin Load(int port, string rule, params string[] more)
        {
            var settings = new Dictionary<string, object> { { "Enabled", "True" }, { "ToAddresses", "ops@example.org" }, { "SendingRule", rule } };
            for (int i = 0; i + 1 < more.Length; i += 2)
            {
                settings[more[i]] = more[i + 1];
            }

            var options = new Dictionary<string, object> { { "Server", "127.0.0.1" }, { "Port", port.ToString() }, { "FromAddress", "monitor@example.org" } };
            var plugin = new EmailerPlugin();
            plugin.LoadSettings(Guid.NewGuid(), settings, options);
            return plugin;
        }

        static MonitoringEventArgs Event(string file)
        {
            return new MonitoringEventArgs(true) { EventType = MonitoringEventTypes.Created, DirectoryPath = "/srv/inbox", FullPathFast = "/srv/inbox/" + file, FileName = file };
        }

        static int Lines(string message, string file)
        {
            return Regex.Matches(message, Regex.Escape("/srv/inbox/" + file)).Count;
        }

        [Fact]
        public void RuleNoneSendsOneEmailPerEventWithTheMacroSubject()
        {
            using (var smtp = new SmtpListener())
            {
                var plugin = Load(smtp.Port, "None", "Subject", "<%Event%> <%File%> in <%directory (Short)%> by <%plugin2 (Name)%>");

                plugin.HandleEvent(Event("a.txt"));
                plugin.HandleEvent(Event("b.txt"));

                string first = smtp.Next(5000), second = smtp.Next(5000);
                Assert.Contains("Subject: " + MonitoringEventTypes.Created.GetDescription() + " a.txt in inbox by Email", first);
                Assert.Contains("To: ops@example.org", first);
                Assert.Contains("Please find attached files monitored by Email.", first);
                Assert.Equal(1, Lines(second, "b.txt"));
                Assert.Null(smtp.Next(300));
            }
        }

        [Fact]
        public void NumberOfEventsSendsOneEmailForEachFullCount()
        {
            using (var smtp = new SmtpListener())
            {
                var plugin = Load(smtp.Port, "NumberOfEvents", "NumberOfEvents", "3", "Subject", "<%Count%> events");

                for (int i = 1; i <= 5; i++)
                {
                    plugin.HandleEvent(Event(i + ".txt"));
                }

                string message = smtp.Next(5000);
                Assert.Contains("Subject: 3 events", message);
                Assert.Equal(1, Lines(message, "1.txt") + Lines(message, "2.txt") + Lines(message, "3.txt") - 2);
                Assert.Null(smtp.Next(500));
            }
        }

        [Fact]
        public void InactivitySendsTheCollectedEventsOnceTheFolderIsQuiet()
        {
            using (var smtp = new SmtpListener())
            {
                // 0.02 minutes = 1.2 s.
                var plugin = Load(smtp.Port, "Inactivity", "InactivityMinutes", "0.02");

                plugin.HandleEvent(Event("a.txt"));
                Thread.Sleep(300);
                plugin.HandleEvent(Event("b.txt"));

                Assert.Null(smtp.Next(500));
                string message = smtp.Next(5000);
                Assert.Equal(1, Lines(message, "a.txt"));
                Assert.Equal(1, Lines(message, "b.txt"));
            }
        }

        [Fact]
        public void BurstSendsTheFirstEventAtOnceAndTheRestWhenTheBurstEnds()
        {
            using (var smtp = new SmtpListener())
            {
                var plugin = Load(smtp.Port, "Burst", "BurstMinutes", "0.02");

                plugin.HandleEvent(Event("a.txt"));
                plugin.HandleEvent(Event("b.txt"));
                plugin.HandleEvent(Event("c.txt"));

                string first = smtp.Next(5000);
                Assert.Equal(1, Lines(first, "a.txt"));
                Assert.Equal(0, Lines(first, "b.txt"));
                string rest = smtp.Next(5000);
                Assert.Equal(1, Lines(rest, "b.txt"));
                Assert.Equal(1, Lines(rest, "c.txt"));
            }
        }

        [Fact]
        public void RefusingServerIsLoggedAndNotThrown()
        {
            string old = Log.FilePath;
            Log.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "activity.log");
            try
            {
                using (var smtp = new SmtpListener(refuse: true))
                {
                    var plugin = Load(smtp.Port, "None");

                    plugin.HandleEvent(Event("a.txt"));

                    Assert.Contains("E-mail of 1 event(s) could not be sent through 127.0.0.1:" + smtp.Port, File.ReadAllText(Log.FilePath));
                }
            }
            finally
            {
                Log.FilePath = old;
            }
        }

        [Fact]
        public void SettingsViewRefusesAnEmptyToField()
        {
            var host = new TestHost();
            var plugin = new EmailerPlugin();
            plugin.Initialize(host);
            var view = plugin.GetSettingsView(new Dictionary<string, object> { { "Enabled", true }, { "ToAddresses", " " } }, "/srv/inbox");

            IDictionary<string, object> settings = view.GetSettings();

            Assert.Equal(false, settings["Enabled"]);
            Assert.Equal("To address is required.", host.Messages[0]);
            view.GetUserControl().Dispose();
        }
    }
}
