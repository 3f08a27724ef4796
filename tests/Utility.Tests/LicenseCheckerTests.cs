using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SyroNor.Utility;
using Xunit;

namespace SyroNor.Tests
{
    public class LicenseCheckerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LicenseCheckerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // A licence file as LicenseChecker.UpdateLicenseFile writes it: Base64 of UTF-16 XML.
        private string WriteLicenseFile(string xml)
        {
            string path = Path.Combine(folder, "licenses.xml");
            File.WriteAllText(path, Convert.ToBase64String(Encoding.Unicode.GetBytes(xml)));
            return path;
        }

        [Fact]
        public void MissingFileOrEntryIsNoLicence()
        {
            string missing = Path.Combine(folder, "none.xml");
            Assert.False(LicenseChecker.VerifyLicenseFile(missing, "Print", 1));
            Assert.False(LicenseChecker.CheckLicense(missing, 30));

            string other = WriteLicenseFile("<licensing><Growl><email>a@b.c</email><code>123</code></Growl></licensing>");
            Assert.False(LicenseChecker.VerifyLicenseFile(other, "Print", 1));
            Assert.False(LicenseChecker.VerifyLicenseFile(other, "Print"));
            Assert.False(LicenseChecker.CheckLicense(other, 0));

            File.WriteAllText(other, "not base64 <licensing/>");
            Assert.False(LicenseChecker.VerifyLicenseFile(other, "Print", 1));
        }

        [Fact]
        public void EntryRefusedByTheLicenceServiceIsNoLicence()
        {
            string file = WriteLicenseFile(
                "<licensing><Print><email>a@b.c</email><code>ABCD-1234</code></Print>" +
                "<SyroNor.Utility><email>a@b.c</email><code>ABCD-1234</code></SyroNor.Utility></licensing>");

            Assert.False(LicenseChecker.VerifyLicenseFile(file, "Print", 1));
            Assert.False(LicenseChecker.CheckLicense(file, 30));
            Assert.False(LicenseChecker.VerifyLicenseFile(file, string.Empty));
        }

        [Fact]
        public void RandomInputDoesNotValidate()
        {
            Random random = new Random();
            Assert.False(LicenseChecker.ValidateLicense(random.Next().ToString(), random.Next().ToString(), false));
        }

        [Fact]
        public void AnyPageAnsweredWithStatusOkIsNoLicenceList()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            using (HttpListener portal = new HttpListener())
            {
                portal.Prefixes.Add(address);
                portal.Start();
                Thread server = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext context = portal.GetContext();
                            byte[] page = Encoding.UTF8.GetBytes("<html><body>Please log in</body></html>");
                            context.Response.StatusCode = 200;
                            context.Response.OutputStream.Write(page, 0, page.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true };
                server.Start();

                LicenseChecker.ServiceAddress = address;
                try
                {
                    Assert.False(LicenseChecker.ValidateLicense("a@b.c", "ABCD-1234", false));
                }
                finally
                {
                    LicenseChecker.ServiceAddress = null;
                }
            }
        }
    }
}
