using System;
using System.Globalization;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace SyroNor.DirectoryMonitor.Plugin.Syslog
{
    /// <summary>
    /// Builds syslog messages (RFC 3164 or RFC 5424 header) and sends them to the server over
    /// UDP, TCP or TLS (RFC 5425). One connection is opened per message.
    /// </summary>
    internal static class SyslogSender
    {
        /// <summary>
        /// Time allowed for connecting and writing, in milliseconds.
        /// </summary>
        internal const int TimeoutMilliseconds = 5000;

        internal const string AppName = "DirectoryMonitor";

        /// <summary>
        /// The PROCID of the RFC 5424 header, read once rather than per message.
        /// </summary>
        private static readonly int ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;

        /// <summary>
        /// The PRI part: facility * 8 + severity.
        /// </summary>
        internal static int GetPriority(SyslogFacility facility, SyslogLevel level)
        {
            return ((int)facility * 8) + (int)level;
        }

        /// <summary>
        /// Puts the header of the given format in front of the message.
        /// </summary>
        internal static string Format(SyslogHeaderFormat header, SyslogFacility facility, SyslogLevel level, DateTime time, string hostName, string message)
        {
            int priority = GetPriority(facility, level);
            if (String.IsNullOrEmpty(hostName))
            {
                hostName = "-";
            }

            if (header == SyslogHeaderFormat.Rfc5424)
            {
                // VERSION TIMESTAMP HOSTNAME APP-NAME PROCID MSGID STRUCTURED-DATA MSG
                return String.Format(CultureInfo.InvariantCulture, "<{0}>1 {1} {2} {3} {4} - - {5}",
                    priority,
                    new DateTimeOffset(time).ToString("yyyy-MM-dd'T'HH:mm:ss.ffffffzzz", CultureInfo.InvariantCulture),
                    hostName.Replace(' ', '_'),
                    AppName,
                    ProcessId,
                    message);
            }

            // Mmm dd hh:mm:ss, the day padded with a space.
            string timestamp = time.ToString("MMM", CultureInfo.InvariantCulture) + " " +
                time.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2) + " " +
                time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            return String.Format(CultureInfo.InvariantCulture, "<{0}>{1} {2} {3}: {4}", priority, timestamp, hostName.Replace(' ', '_'), AppName, message);
        }

        /// <summary>
        /// Sends one message. UDP sends one datagram; TCP and TLS frame it by octet counting
        /// (RFC 6587/5425) for RFC 5424 and by a trailing line feed for RFC 3164.
        /// </summary>
        internal static void Send(SyslogServerSettings server, string message)
        {
            byte[] payload = Encoding.UTF8.GetBytes(message);
            if (server.Protocol == ProtocolType.Udp)
            {
                using (var udpClient = new UdpClient())
                {
                    udpClient.Send(payload, payload.Length, server.Server, server.Port);
                }

                return;
            }

            using (var tcpClient = new TcpClient())
            {
                if (!tcpClient.ConnectAsync(server.Server, server.Port).Wait(TimeoutMilliseconds))
                {
                    throw new TimeoutException(String.Format(CultureInfo.InvariantCulture, "No connection to {0}:{1} within {2} ms.", server.Server, server.Port, TimeoutMilliseconds));
                }

                tcpClient.SendTimeout = TimeoutMilliseconds;
                byte[] frame;
                if (server.Header == SyslogHeaderFormat.Rfc5424 || server.Secure)
                {
                    byte[] length = Encoding.ASCII.GetBytes(payload.Length.ToString(CultureInfo.InvariantCulture) + " ");
                    frame = new byte[length.Length + payload.Length];
                    Buffer.BlockCopy(length, 0, frame, 0, length.Length);
                    Buffer.BlockCopy(payload, 0, frame, length.Length, payload.Length);
                }
                else
                {
                    frame = new byte[payload.Length + 1];
                    Buffer.BlockCopy(payload, 0, frame, 0, payload.Length);
                    frame[payload.Length] = (byte)'\n';
                }

                Stream stream = tcpClient.GetStream();
                if (server.Secure)
                {
                    var sslStream = new SslStream(stream, false);
                    sslStream.AuthenticateAsClient(server.Server);
                    stream = sslStream;
                }

                using (stream)
                {
                    stream.Write(frame, 0, frame.Length);
                    stream.Flush();
                }
            }
        }
    }
}
