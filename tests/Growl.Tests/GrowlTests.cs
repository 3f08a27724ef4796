using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Growl.Connector;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.Growl;
using SyroNor.DirectoryMonitor.Plugin.Growl.UI;
using Xunit;

namespace SyroNor.Tests
{
    /// <summary>
    /// The Growl plugin behind its licence lock, and the GNTP stand-in against a server the test plays on 127.0.0.1.
    /// </summary>
    public class GrowlTests
    {
        [Fact]
        public void NotLicensedPluginSendsNothingForAnEvent()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var plugin = new GrowlLibrary();
                var options = new Dictionary<string, object> { { "Server", "127.0.0.1" }, { "Port", ((IPEndPoint)listener.LocalEndpoint).Port.ToString() } };
                plugin.LoadSettings(Guid.NewGuid(), new Dictionary<string, object> { { "Enabled", "True" } }, options);

                plugin.HandleEvent(new MonitoringEventArgs(true) { EventType = MonitoringEventTypes.Created, FullPathFast = "/watched/a.txt" });

                Assert.False(plugin.Enabled);
                Assert.False(listener.Pending());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void SettingsViewStaysLockedAndUnlockGoesToTheHost()
        {
            var host = new TestHost();
            using (var form = new Form())
            {
                var plugin = new GrowlLibrary();
                Assert.True(plugin.Initialize(host));
                var control = plugin.GetSettingsView(new Dictionary<string, object> { { "Enabled", "True" } }, "/watched").GetUserControl();
                form.Controls.Add(control);
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                var checkBox = (CheckBox)control.Controls.Find("checkBoxEnable", true).Single();
                var unlock = (Button)control.Controls.Find("buttonUnlock", true).Single();
                Assert.False(checkBox.Enabled);
                Assert.True(unlock.Visible);

                unlock.PerformClick();

                Assert.Equal("DirectoryMonitor.Plugin.Growl", host.UnlockAskedFor);
                Assert.False(checkBox.Enabled);
                Assert.True(unlock.Visible);
            }
        }

        [Fact]
        public void RegisterAndNotifyReachTheServerInGntpForm()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var growler = new GrowlConnector(null, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                int answers = 0;
                growler.OKResponse += response => answers++;
                const string ok = "GNTP/1.0 -OK NONE\r\nResponse-Action: {0}\r\n\r\n";

                Task<string> register = Serve(listener, 2, string.Format(ok, "REGISTER"));
                growler.Register(new Growl.Connector.Application("Directory Monitor"), new[] { new NotificationType("Created", "New", null, true) });
                Task<string> notify = Serve(listener, 1, string.Format(ok, "NOTIFY"));
                growler.Notify(new Notification("Directory Monitor", "Created", "id-1", "New", "/watched/a.txt"));

                Assert.True(register.Wait(5000) && notify.Wait(5000));
                Assert.Equal(
                    "GNTP/1.0 REGISTER NONE\r\nApplication-Name: Directory Monitor\r\nNotifications-Count: 1\r\n\r\n" +
                    "Notification-Name: Created\r\nNotification-Display-Name: New\r\nNotification-Enabled: True\r\n\r\n",
                    register.Result);
                Assert.Equal(
                    "GNTP/1.0 NOTIFY NONE\r\nApplication-Name: Directory Monitor\r\nNotification-Name: Created\r\nNotification-ID: id-1\r\n" +
                    "Notification-Title: New\r\nNotification-Text: /watched/a.txt\r\nNotification-Sticky: False\r\nNotification-Priority: 0\r\n\r\n",
                    notify.Result);
                Assert.Equal(2, answers);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ErrorAnswerIsReported()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var growler = new GrowlConnector("secret", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                Response error = null;
                growler.OKResponse += response => Assert.Fail("-ERROR taken for -OK");
                growler.ErrorResponse += response => error = response;

                Task<string> notify = Serve(listener, 1, "GNTP/1.0 -ERROR NONE\r\nError-Code: 401\r\nError-Description: Unknown application\r\n\r\n");
                growler.Notify(new Notification("Directory Monitor", "Created", "id-2", "New", "/watched/b.txt"));

                Assert.True(notify.Wait(5000));
                Assert.StartsWith("GNTP/1.0 NOTIFY NONE SHA256:", notify.Result);
                Assert.NotNull(error);
                Assert.True(error.IsError);
                Assert.Equal(401, error.ErrorCode);
                Assert.Equal("Unknown application", error.ErrorDescription);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Accepts one connection, reads the request up to its given number of blank lines, answers, and
        /// gives the request (at most 5 s).
        /// </summary>
        static Task<string> Serve(TcpListener listener, int blankLines, string answer)
        {
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    var request = new StringBuilder();
                    var buffer = new byte[4096];
                    while (request.ToString().Split(new[] { "\r\n\r\n" }, StringSplitOptions.None).Length <= blankLines)
                    {
                        int read = stream.Read(buffer, 0, buffer.Length);
                        if (read == 0)
                        {
                            break;
                        }

                        request.Append(Encoding.UTF8.GetString(buffer, 0, read));
                    }

                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    stream.Write(bytes, 0, bytes.Length);
                    return request.ToString();
                }
            });
        }
    }
}
