namespace SyroNor.DirectoryMonitor.Plugin.Emailer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using SyroNor.Utility;

    /// <summary>
    /// The SMTP server the e-mails go through, kept in the plugin options.
    /// </summary>
    [Serializable]
    public class EmailerServerSettings
    {
        /// <summary>
        /// How long a send may take, in milliseconds.
        /// </summary>
        internal const int TimeoutMilliseconds = 20000;

        public EmailerServerSettings()
        {
            Port = 25;
        }

        public string Server { get; set; }

        public int Port { get; set; }

        public bool EnableSsl { get; set; }

        public bool UseCredentials { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string FromAddress { get; set; }

        public string FromName { get; set; }

        /// <summary>
        /// Whether a server is set at all.
        /// </summary>
        public bool IsConfigured
        {
            get { return !String.IsNullOrEmpty(Server); }
        }

        internal static EmailerServerSettings FromOptions(IDictionary<string, object> options)
        {
            var defaults = new EmailerServerSettings();
            options = options ?? new Dictionary<string, object>();
            return new EmailerServerSettings
            {
                Server = options.GetSetting(EmailerSettingKeys.SettingServer, defaults.Server),
                Port = options.GetSetting(EmailerSettingKeys.SettingPort, defaults.Port),
                EnableSsl = options.GetSetting(EmailerSettingKeys.SettingEnableSsl, false),
                UseCredentials = options.GetSetting(EmailerSettingKeys.SettingUseCredentials, false),
                UserName = options.GetSetting(EmailerSettingKeys.SettingUserName, String.Empty),
                Password = options.GetSetting(EmailerSettingKeys.SettingPassword, String.Empty),
                FromAddress = options.GetSetting(EmailerSettingKeys.SettingFromAddress, String.Empty),
                FromName = options.GetSetting(EmailerSettingKeys.SettingFromName, String.Empty)
            };
        }

        internal IDictionary<string, object> ToOptions()
        {
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                { EmailerSettingKeys.SettingServer, Server ?? String.Empty },
                { EmailerSettingKeys.SettingPort, Port },
                { EmailerSettingKeys.SettingEnableSsl, EnableSsl },
                { EmailerSettingKeys.SettingUseCredentials, UseCredentials },
                { EmailerSettingKeys.SettingUserName, UserName ?? String.Empty },
                { EmailerSettingKeys.SettingPassword, Password ?? String.Empty },
                { EmailerSettingKeys.SettingFromAddress, FromAddress ?? String.Empty },
                { EmailerSettingKeys.SettingFromName, FromName ?? String.Empty }
            };
        }

        /// <summary>
        /// Copies the values into the shared instance.
        /// </summary>
        internal void CopyTo(EmailerServerSettings target)
        {
            target.Server = Server;
            target.Port = Port;
            target.EnableSsl = EnableSsl;
            target.UseCredentials = UseCredentials;
            target.UserName = UserName;
            target.Password = Password;
            target.FromAddress = FromAddress;
            target.FromName = FromName;
        }

        /// <summary>
        /// Sends the message through this server. Without a From address the user name is used.
        /// </summary>
        internal void Send(MailMessage message)
        {
            string from = String.IsNullOrEmpty(FromAddress) ? UserName : FromAddress;
            message.From = String.IsNullOrEmpty(FromName) ? new MailAddress(from) : new MailAddress(from, FromName);
            using (var client = new SmtpClient(Server, Port))
            {
                client.EnableSsl = EnableSsl;
                client.Timeout = TimeoutMilliseconds;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                if (UseCredentials)
                {
                    client.Credentials = new NetworkCredential(UserName, Password);
                }

                client.Send(message);
            }
        }

        /// <summary>
        /// Splits a list of addresses at commas and semicolons; blanks are dropped.
        /// </summary>
        internal static string[] SplitAddresses(string addresses)
        {
            return (addresses ?? String.Empty).Split(new[] { ',', ';' }).Select(a => a.Trim()).Where(a => a.Length > 0).ToArray();
        }

        /// <summary>
        /// The 1-based index of the first address that is no e-mail address, or 0 when all are.
        /// </summary>
        internal static int FindInvalidAddress(string[] addresses)
        {
            for (int index = 0; index < addresses.Length; index++)
            {
                try
                {
                    new MailAddress(addresses[index].Trim());
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
                {
                    return index + 1;
                }
            }

            return 0;
        }
    }
}
