// Stand-in for the outside activation server: listens on a loopback port and refuses every
// request (403, "Licence refused."). It is started in this process the first time a licence
// request needs the server.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Licensing
{
    public sealed class LicenseServer : IDisposable
    {
        private static readonly object SyncRoot = new object();
        private static LicenseServer shared;

        private readonly HttpListener listener = new HttpListener();

        public LicenseServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "LicenseServer" }.Start();
        }

        /// <summary>The server's address, ending with '/'.</summary>
        public string Address { get; private set; }

        /// <summary>
        /// The address of the server shared by this process (started on first use), or null when
        /// it can't be started.
        /// </summary>
        public static string SharedAddress
        {
            get
            {
                lock (SyncRoot)
                {
                    if (shared == null)
                    {
                        try
                        {
                            shared = new LicenseServer();
                        }
                        catch (Exception ex) when (ex is HttpListenerException || ex is SocketException || ex is PlatformNotSupportedException)
                        {
                            return null;
                        }
                    }
                    return shared.Address;
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                byte[] body = Encoding.UTF8.GetBytes("Licence refused.");
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
