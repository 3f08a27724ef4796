using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SyroNor.Tests
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 for the tests: it keeps each message's data, or refuses
    /// the recipient when told to. It serves a bounded number of connections, each with timeouts.
    /// </summary>
    sealed class SmtpListener : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly bool refuse;
        public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();

        public SmtpListener(bool refuse = false)
        {
            this.refuse = refuse;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>The next message's data, or null when none comes in time.</summary>
        public string Next(int milliseconds)
        {
            string message;
            return Messages.TryTake(out message, milliseconds) ? message : null;
        }

        void Serve()
        {
            for (int connection = 0; connection < 20; connection++)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                using (client)
                {
                    try
                    {
                        client.ReceiveTimeout = client.SendTimeout = 5000;
                        var stream = client.GetStream();
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        writer.WriteLine("220 localhost test");
                        for (int command = 0; command < 50; command++)
                        {
                            string line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line;
                            if (verb == "EHLO" || verb == "HELO")
                            {
                                writer.WriteLine("250 localhost");
                            }
                            else if (verb == "RCPT" && refuse)
                            {
                                writer.WriteLine("550 mailbox unavailable");
                            }
                            else if (verb == "DATA")
                            {
                                writer.WriteLine("354 go ahead");
                                var data = new StringBuilder();
                                string dataLine;
                                while ((dataLine = reader.ReadLine()) != null && dataLine != ".")
                                {
                                    data.AppendLine(dataLine);
                                }

                                Messages.Add(data.ToString());
                                writer.WriteLine("250 queued");
                            }
                            else if (verb == "QUIT")
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else
                            {
                                writer.WriteLine("250 ok");
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
