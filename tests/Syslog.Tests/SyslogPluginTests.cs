using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.Syslog;
using Xunit;

namespace SyroNor.Tests
{
    /// <summary>
    /// The plugin sends to a syslog listener on 127.0.0.1 that the test runs itself.
    /// </summary>
    public class SyslogPluginTests
    {
        static SyslogPlugin Load(string protocol, int port, string header, string facility, string level, string format)
        {
            var plugin = new SyslogPlugin();
            var settings = new Dictionary<string, object> { { "Enabled", "True" }, { "Facility", facility }, { "Level", level }, { "MessageFormat", format } };
            var options = new Dictionary<string, object> { { "Server", "127.0.0.1" }, { "Port", port.ToString() }, { "Protocol", protocol }, { "Header", header } };
            plugin.LoadSettings(Guid.NewGuid(), settings, options);
            return plugin;
        }

        static MonitoringEventArgs Event(string file)
        {
            return new MonitoringEventArgs(true) { EventType = MonitoringEventTypes.Created, DirectoryPath = "/watched", FullPathFast = file, FileName = Path.GetFileName(file), EventTime = new DateTime(2024, 3, 5, 14, 7, 9) };
        }

        [Fact]
        public void UdpEventIsSentWithRfc5424HeaderAndPriorityFromFacilityAndLevel()
        {
            using (var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                listener.Client.ReceiveTimeout = 5000;
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                var plugin = Load("Udp", port, "Rfc5424", "Local0", "Warning", "file=<%FullFile%>");

                plugin.HandleEvent(Event("/watched/a b.txt"));

                var remote = new IPEndPoint(IPAddress.Any, 0);
                string text = Encoding.UTF8.GetString(listener.Receive(ref remote));
                // Local0 (16) * 8 + Warning (4) = 132.
                Assert.StartsWith("<132>1 2024-03-05T14:07:09.000000", text);
                Assert.Contains(" DirectoryMonitor ", text);
                Assert.EndsWith(" - - file=/watched/a b.txt", text);
            }
        }

        [Fact]
        public void TcpEventIsSentWithRfc3164HeaderAndLineFeed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var plugin = Load("Tcp", port, "Rfc3164", "Mail", "Error", "<%Event%> <%File%>");
                var accept = listener.AcceptTcpClientAsync();

                plugin.HandleEvent(Event("/watched/x.log"));

                Assert.True(accept.Wait(5000));
                using (var client = accept.Result)
                using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    client.ReceiveTimeout = 5000;
                    string line = reader.ReadLine();
                    // Mail (2) * 8 + Error (3) = 19; the day is padded with a space.
                    Assert.StartsWith("<19>Mar  5 14:07:09 ", line);
                    Assert.EndsWith(" DirectoryMonitor: " + MonitoringEventTypes.Created.GetDescription() + " x.log", line);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void DefaultsSendUdpRfc3164UserNotice()
        {
            using (var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                listener.Client.ReceiveTimeout = 5000;
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                var plugin = new SyslogPlugin();
                plugin.LoadSettings(Guid.NewGuid(), new Dictionary<string, object> { { "Enabled", true } }, new Dictionary<string, object> { { "Port", port } });

                plugin.HandleEvent(Event("/watched/d.txt"));

                var remote = new IPEndPoint(IPAddress.Any, 0);
                string text = Encoding.UTF8.GetString(listener.Receive(ref remote));
                // Defaults: UDP to 127.0.0.1, RFC 3164, user.notice = 13.
                Assert.StartsWith("<13>Mar  5 14:07:09 ", text);
            }
        }

        [Fact]
        public void RefusedConnectionIsLoggedAndNotThrown()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "activity.log");
            string old = Log.FilePath;
            Log.FilePath = file;
            try
            {
                var plugin = Load("Tcp", port, "Rfc5424", "User", "Notice", "x");

                plugin.HandleEvent(Event("/watched/y.txt"));

                Assert.Contains("Syslog message could not be sent to 127.0.0.1:" + port, File.ReadAllText(file));
            }
            finally
            {
                Log.FilePath = old;
            }
        }
    }
}
