using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer {
    internal static class EmailerSettingKeys {
        #region Constants and Fields
        /// <summary>Setting key: the folder sends e-mail.</summary>
        internal static string SettingEnabled = "Enabled";
        /// <summary>Setting key: the To addresses, separated by , or ;.</summary>
        internal static string SettingToAddresses = "ToAddresses";
        /// <summary>Setting key: the subject, with macros.</summary>
        internal static string SettingSubject = "Subject";
        /// <summary>Setting key: the message, with macros.</summary>
        internal static string SettingMessage = "Message";
        /// <summary>Setting key: attach the changed files.</summary>
        internal static string SettingAttachFiles = "AttachFiles";
        /// <summary>Setting key: when to send (SendingRule).</summary>
        internal static string SettingSendingRule = "SendingRule";
        /// <summary>Setting key: events per e-mail (NumberOfEvents).</summary>
        internal static string SettingNumberOfEvents = "NumberOfEvents";
        /// <summary>Setting key: minutes without events (Inactivity).</summary>
        internal static string SettingInactivityMinutes = "InactivityMinutes";
        /// <summary>Setting key: minutes between e-mails (Schedule).</summary>
        internal static string SettingScheduleMinutes = "ScheduleMinutes";
        /// <summary>Setting key: minutes a burst collects (Burst).</summary>
        internal static string SettingBurstMinutes = "BurstMinutes";
        /// <summary>Setting key: SMTP server.</summary>
        internal static string SettingServer = "Server";
        /// <summary>Setting key: SMTP port.</summary>
        internal static string SettingPort = "Port";
        /// <summary>Setting key: SMTP over SSL/TLS.</summary>
        internal static string SettingEnableSsl = "EnableSsl";
        /// <summary>Setting key: log in to the server.</summary>
        internal static string SettingUseCredentials = "UseCredentials";
        /// <summary>Setting key: user name.</summary>
        internal static string SettingUserName = "UserName";
        /// <summary>Setting key: password.</summary>
        internal static string SettingPassword = "Password";
        /// <summary>Setting key: From address.</summary>
        internal static string SettingFromAddress = "FromAddress";
        /// <summary>Setting key: From display name.</summary>
        internal static string SettingFromName = "FromName";
        /// <summary>Setting key: send the message as HTML.</summary>
        internal static string SettingHtmlMessage = "HtmlMessage";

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
