using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer {
    internal static class DeviceResolver {
        #region Constants and Fields
        /// <summary>Setting key: the folder sends e-mail.</summary>
        internal static string names = "Enabled";
        /// <summary>Setting key: the To addresses, separated by , or ;.</summary>
        internal static string optionsCount = "ToAddresses";
        /// <summary>Setting key: the subject, with macros.</summary>
        internal static string optionsPosition = "Subject";
        /// <summary>Setting key: the message, with macros.</summary>
        internal static string namesMap = "Message";
        /// <summary>Setting key: attach the changed files.</summary>
        internal static string fontMap = "AttachFiles";
        /// <summary>Setting key: when to send (SendingRule).</summary>
        internal static string queryDisposed = "SendingRule";
        /// <summary>Setting key: events per e-mail (NumberOfEvents).</summary>
        internal static string userDataHandle = "NumberOfEvents";
        /// <summary>Setting key: minutes without events (Inactivity).</summary>
        internal static string valuesInstance = "InactivityMinutes";
        /// <summary>Setting key: minutes between e-mails (Schedule).</summary>
        internal static string cancelSet = "ScheduleMinutes";
        /// <summary>Setting key: minutes a burst collects (Burst).</summary>
        internal static string addressToken = "BurstMinutes";
        /// <summary>Setting key: SMTP server.</summary>
        internal static string generatorSet = "Server";
        /// <summary>Setting key: SMTP port.</summary>
        internal static string activeUri = "Port";
        /// <summary>Setting key: SMTP over SSL/TLS.</summary>
        internal static string currentName = "EnableSsl";
        /// <summary>Setting key: log in to the server.</summary>
        internal static string pathDisposed = "UseCredentials";
        /// <summary>Setting key: user name.</summary>
        internal static string reasonList = "UserName";
        /// <summary>Setting key: password.</summary>
        internal static string propStoreCount = "Password";
        /// <summary>Setting key: From address.</summary>
        internal static string containerLength = "FromAddress";
        /// <summary>Setting key: From display name.</summary>
        internal static string windowToken = "FromName";
        /// <summary>Setting key: send the message as HTML.</summary>
        internal static string currentData = "HtmlMessage";

        /// <summary>
        /// Longest allowed interval, one week in minutes: 7 × 24 × 60 = 10080.
        /// </summary>
        internal const decimal MinutesPerWeek = 10080m;

        /// <summary>
        /// One shared instance; readonly fixes only the reference, so a change to its members is
        /// seen by every user of Defaults.
        /// </summary>
        internal static readonly EmailerServerSettings Defaults = new EmailerServerSettings();
        #endregion
    }
}
