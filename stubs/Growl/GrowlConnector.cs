// Stand-in for Growl.Connector (Growl for Windows): registers an application and its notification types with a Growl
// server and sends notifications, in GNTP/1.0 over TCP (one request per connection, UTF-8, CRLF), and reads the
// server's answer (-OK or -ERROR), raised as OKResponse or ErrorResponse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Growl.CoreLibrary;

namespace Growl.Connector
{
    public delegate void ResponseEventHandler(Response response);

    public enum Priority
    {
        VeryLow = -2,
        Moderate = -1,
        Normal = 0,
        High = 1,
        Emergency = 2
    }

    /// <summary>
    /// GNTP error codes (the protocol's numbers).
    /// </summary>
    public static class ErrorCode
    {
        public const int TIMED_OUT = 200;
        public const int NETWORK_FAILURE = 201;
        public const int INVALID_REQUEST = 300;
    }

    /// <summary>
    /// The application that sends notifications.
    /// </summary>
    public class Application
    {
        public Application(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public Resource Icon { get; set; }
    }

    /// <summary>
    /// A kind of notification the application registers; the user can turn each off in Growl.
    /// </summary>
    public class NotificationType
    {
        public NotificationType(string name, string displayName, Resource icon, bool enabled)
        {
            Name = name;
            DisplayName = displayName;
            Icon = icon;
            Enabled = enabled;
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public Resource Icon { get; set; }

        public bool Enabled { get; set; }
    }

    /// <summary>
    /// One notification of a registered type.
    /// </summary>
    public class Notification
    {
        public Notification(string applicationName, string notificationName, string id, string title, string text)
        {
            ApplicationName = applicationName;
            Name = notificationName;
            ID = id;
            Title = title;
            Text = text;
            Priority = Priority.Normal;
        }

        public string ApplicationName { get; set; }

        public string Name { get; set; }

        public string ID { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public Resource Icon { get; set; }

        public bool Sticky { get; set; }

        public Priority Priority { get; set; }
    }

    /// <summary>
    /// The server's answer: -OK, or -ERROR with a code and a description.
    /// </summary>
    public class Response
    {
        public Response()
        {
            IsOK = true;
        }

        public Response(int errorCode, string errorDescription)
        {
            ErrorCode = errorCode;
            ErrorDescription = errorDescription;
        }

        public bool IsOK { get; private set; }

        public bool IsError
        {
            get { return !IsOK; }
        }

        public int ErrorCode { get; private set; }

        public string ErrorDescription { get; private set; }
    }

    /// <summary>
    /// Sends GNTP requests to a Growl server and raises the answer as an event.
    /// </summary>
    public class GrowlConnector
    {
        public const int TCP_PORT = 23053;

        private const string ProtocolVersion = "GNTP/1.0";

        public GrowlConnector(string password, string hostname, int port)
        {
            Password = password;
            Hostname = hostname;
            Port = port;
            Timeout = 5000;
        }

        public event ResponseEventHandler OKResponse;

        public event ResponseEventHandler ErrorResponse;

        public string Password { get; set; }

        public string Hostname { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Milliseconds to wait for the connection and for the answer.
        /// </summary>
        public int Timeout { get; set; }

        public virtual void Register(Application application, NotificationType[] notificationTypes)
        {
            var message = new MessageBuilder("REGISTER", Password);
            message.Add("Application-Name", application.Name);
            message.Add("Application-Icon", application.Icon);
            message.Add("Notifications-Count", notificationTypes.Length.ToString(CultureInfo.InvariantCulture));
            foreach (NotificationType type in notificationTypes)
            {
                message.AddBlankLine();
                message.Add("Notification-Name", type.Name);
                message.Add("Notification-Display-Name", type.DisplayName);
                message.Add("Notification-Enabled", type.Enabled ? "True" : "False");
                message.Add("Notification-Icon", type.Icon);
            }

            Send(message);
        }

        public virtual void Notify(Notification notification)
        {
            var message = new MessageBuilder("NOTIFY", Password);
            message.Add("Application-Name", notification.ApplicationName);
            message.Add("Notification-Name", notification.Name);
            message.Add("Notification-ID", notification.ID);
            message.Add("Notification-Title", notification.Title);
            message.Add("Notification-Text", notification.Text);
            message.Add("Notification-Sticky", notification.Sticky ? "True" : "False");
            message.Add("Notification-Priority", ((int)notification.Priority).ToString(CultureInfo.InvariantCulture));
            message.Add("Notification-Icon", notification.Icon);
            Send(message);
        }

        private void Send(MessageBuilder message)
        {
            Response response = Exchange(message.ToBytes());
            ResponseEventHandler handler = response.IsOK ? OKResponse : ErrorResponse;
            if (handler != null)
            {
                handler(response);
            }
        }

        /// <summary>
        /// Sends the request and reads the answer up to its closing blank line; a failed connection or a
        /// missing answer is reported as an error answer.
        /// </summary>
        private Response Exchange(byte[] request)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    IAsyncResult connecting = client.BeginConnect(Hostname, Port, null, null);
                    if (!connecting.AsyncWaitHandle.WaitOne(Timeout))
                    {
                        return new Response(ErrorCode.TIMED_OUT, "No connection to " + Hostname + ":" + Port + " within " + Timeout + " ms");
                    }

                    client.EndConnect(connecting);
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = Timeout;
                    stream.WriteTimeout = Timeout;
                    stream.Write(request, 0, request.Length);

                    var answer = new MemoryStream();
                    var buffer = new byte[4096];
                    int read;
                    while (!EndsMessage(answer) && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        answer.Write(buffer, 0, read);
                    }

                    return Parse(Encoding.UTF8.GetString(answer.ToArray()));
                }
            }
            catch (IOException ex)
            {
                return new Response(ex.InnerException is SocketException && ((SocketException)ex.InnerException).SocketErrorCode == SocketError.TimedOut ? ErrorCode.TIMED_OUT : ErrorCode.NETWORK_FAILURE, ex.Message);
            }
            catch (SocketException ex)
            {
                return new Response(ErrorCode.NETWORK_FAILURE, ex.Message);
            }
        }

        private static bool EndsMessage(MemoryStream answer)
        {
            string text = Encoding.UTF8.GetString(answer.ToArray());
            return text.Contains("\r\n\r\n");
        }

        private static Response Parse(string answer)
        {
            string[] lines = answer.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] first = lines[0].Split(' ');
            if (first.Length < 2 || first[0] != ProtocolVersion)
            {
                return new Response(ErrorCode.NETWORK_FAILURE, "The server gave no GNTP/1.0 answer: '" + lines[0] + "'");
            }

            if (first[1] == "-OK")
            {
                return new Response();
            }

            int code = ErrorCode.INVALID_REQUEST;
            string description = string.Empty;
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    string name = line.Substring(0, colon).Trim();
                    string value = line.Substring(colon + 1).Trim();
                    if (name.Equals("Error-Code", StringComparison.OrdinalIgnoreCase))
                    {
                        int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out code);
                    }
                    else if (name.Equals("Error-Description", StringComparison.OrdinalIgnoreCase))
                    {
                        description = value;
                    }
                }
            }

            return new Response(code, description);
        }

        /// <summary>
        /// Builds one GNTP request: the information line (with the password's key hash when there is a
        /// password), the headers, and after them the sections of the binary resources they name.
        /// </summary>
        private sealed class MessageBuilder
        {
            private readonly string messageType;

            private readonly string password;

            private readonly StringBuilder headers = new StringBuilder();

            private readonly Dictionary<string, BinaryData> resources = new Dictionary<string, BinaryData>();

            public MessageBuilder(string messageType, string password)
            {
                this.messageType = messageType;
                this.password = password;
            }

            public void Add(string name, string value)
            {
                if (value != null)
                {
                    headers.Append(name).Append(": ").Append(value.Replace("\r\n", "\n")).Append("\r\n");
                }
            }

            public void Add(string name, Resource value)
            {
                if (value != null)
                {
                    if (value.IsRawData)
                    {
                        resources[value.Data.ID] = value.Data;
                    }

                    Add(name, value.ToString());
                }
            }

            public void AddBlankLine()
            {
                headers.Append("\r\n");
            }

            public byte[] ToBytes()
            {
                var bytes = new MemoryStream();
                Write(bytes, ProtocolVersion + " " + messageType + " NONE" + KeyHash() + "\r\n" + headers + "\r\n");
                foreach (BinaryData data in resources.Values)
                {
                    Write(bytes, "Identifier: " + data.ID + "\r\nLength: " + data.Data.Length.ToString(CultureInfo.InvariantCulture) + "\r\n\r\n");
                    bytes.Write(data.Data, 0, data.Data.Length);
                    Write(bytes, "\r\n\r\n");
                }

                return bytes.ToArray();
            }

            /// <summary>
            /// " SHA256:hex(H(H(password + salt))).hex(salt)", or nothing without a password.
            /// </summary>
            private string KeyHash()
            {
                if (string.IsNullOrEmpty(password))
                {
                    return string.Empty;
                }

                byte[] salt = new byte[16];
                using (var random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(salt);
                }

                byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
                byte[] keyBasis = new byte[passwordBytes.Length + salt.Length];
                Buffer.BlockCopy(passwordBytes, 0, keyBasis, 0, passwordBytes.Length);
                Buffer.BlockCopy(salt, 0, keyBasis, passwordBytes.Length, salt.Length);
                using (SHA256 sha = SHA256.Create())
                {
                    byte[] keyHash = sha.ComputeHash(sha.ComputeHash(keyBasis));
                    return " SHA256:" + Hex(keyHash) + "." + Hex(salt);
                }
            }

            private static string Hex(byte[] bytes)
            {
                return BitConverter.ToString(bytes).Replace("-", string.Empty);
            }

            private static void Write(Stream stream, string text)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
