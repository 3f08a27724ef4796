namespace SyroNor.DirectoryMonitor.Plugin.Emailer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Timers;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;
    using SyroNor.DirectoryMonitor.Plugin.Emailer.UI;
    using SyroNor.Utility;

    /// <summary>
    /// E-mails the events of a watched folder through the SMTP server of the plugin options,
    /// when the folder's <see cref="SendingRule"/> says: each at once (None), after a number of
    /// events, after minutes without events, every few minutes (Schedule), or the first at once
    /// and the rest of a burst together when the burst's minutes are over.
    /// </summary>
    [Export(typeof(IMonitoringPlugin))]
    [Export(typeof(IMonitoringPluginUI))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class EmailerPlugin : IMonitoringPlugin, IMonitoringPluginUI, IDisposable
    {
        internal const string SharedPluginName = "DirectoryMonitor.Plugin.Emailer";

        /// <summary>
        /// The plugin's own placeholders in the texts: its name and the watched folder's name.
        /// </summary>
        private static readonly Regex PluginNamePattern = new Regex("<%(plugin2 \\(Name\\)|PlugIn2)%>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex ShortDirectoryPattern = new Regex("<%directory \\(Short\\)%>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private const string EventLineFormat = "<%Date%> <%Time%>  <%Event%>  <%FullFile%>";

        private readonly object sync = new object();

        private readonly List<MonitoringEventArgs> pending = new List<MonitoringEventArgs>();

        private readonly Timer timer = new Timer { AutoReset = false };

        private IDictionary<string, object> settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private EmailerServerSettings server = new EmailerServerSettings();

        private IMonitoringPluginHost pluginHost;

        private string toAddresses;
        private string subject;
        private string message;
        private bool attachFiles;
        private bool htmlMessage;
        private SendingRule rule;
        private int numberOfEvents;
        private decimal minutes;
        private bool burstOpen;
        private volatile bool paused;

        public EmailerPlugin()
        {
            timer.Elapsed += TimerElapsed;
        }

        public string PluginName
        {
            get { return SharedPluginName; }
        }

        /// <summary>
        /// No feature lock is known for this plugin.
        /// </summary>
        public int FeatureId
        {
            get { return 0; }
        }

        public string DisplayName
        {
            get { return AssemblyOptions.PLUGIN_NAME; }
        }

        public bool Enabled { get; private set; }

        public int Priority
        {
            get { return 0; }
        }

        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            if (!Enabled || paused || eventDetail == null)
            {
                return;
            }

            List<MonitoringEventArgs> batch = null;
            lock (sync)
            {
                switch (rule)
                {
                    case SendingRule.NumberOfEvents:
                        pending.Add(eventDetail);
                        if (pending.Count >= numberOfEvents)
                        {
                            batch = TakePending();
                        }

                        break;
                    case SendingRule.Inactivity:
                        // Each event starts the wait again.
                        pending.Add(eventDetail);
                        timer.Stop();
                        timer.Start();
                        break;
                    case SendingRule.Schedule:
                        pending.Add(eventDetail);
                        break;
                    case SendingRule.Burst:
                        if (burstOpen)
                        {
                            pending.Add(eventDetail);
                        }
                        else
                        {
                            burstOpen = true;
                            batch = new List<MonitoringEventArgs> { eventDetail };
                            timer.Start();
                        }

                        break;
                    default:
                        batch = new List<MonitoringEventArgs> { eventDetail };
                        break;
                }
            }

            if (batch != null)
            {
                Send(batch);
            }
        }

        public void LoadSettings(Guid directoryId, IDictionary<string, object> pluginSettings, IDictionary<string, object> pluginOptions)
        {
            settings = new Dictionary<string, object>(pluginSettings ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
            server = EmailerServerSettings.FromOptions(pluginOptions);
            server.CopyTo(EmailerSettingKeys.Defaults);
            toAddresses = settings.GetSetting(EmailerSettingKeys.SettingToAddresses, String.Empty);
            subject = settings.GetSetting(EmailerSettingKeys.SettingSubject, AssemblyOptions.EMAIL_DEFAULT_SUBJECT);
            message = settings.GetSetting(EmailerSettingKeys.SettingMessage, AssemblyOptions.EMAIL_DEFAULT_MESSAGE);
            attachFiles = settings.GetSetting(EmailerSettingKeys.SettingAttachFiles, false);
            htmlMessage = settings.GetSetting(EmailerSettingKeys.SettingHtmlMessage, false);
            rule = settings.GetSetting(EmailerSettingKeys.SettingSendingRule, SendingRule.None);
            numberOfEvents = Math.Max(1, settings.GetSetting(EmailerSettingKeys.SettingNumberOfEvents, 1));
            minutes = GetMinutes(settings, rule);
            Enabled = settings.GetSetting(EmailerSettingKeys.SettingEnabled, false) && EmailerServerSettings.SplitAddresses(toAddresses).Length > 0;

            lock (sync)
            {
                timer.Stop();
                pending.Clear();
                burstOpen = false;
                if (rule == SendingRule.Inactivity || rule == SendingRule.Schedule || rule == SendingRule.Burst)
                {
                    timer.Interval = (double)Math.Max(0.001m, minutes * 60000m);
                    timer.AutoReset = rule == SendingRule.Schedule;
                    if (Enabled && rule == SendingRule.Schedule)
                    {
                        timer.Start();
                    }
                }
            }
        }

        public IDictionary<string, object> GetSettings()
        {
            return new Dictionary<string, object>(settings, StringComparer.OrdinalIgnoreCase);
        }

        public void PauseProcessing()
        {
            paused = true;
            lock (sync)
            {
                timer.Stop();
            }
        }

        public void ResumeProcessing()
        {
            paused = false;
            lock (sync)
            {
                if (Enabled && (rule == SendingRule.Schedule || pending.Count > 0))
                {
                    timer.Start();
                }
            }
        }

        public bool Initialize(IMonitoringPluginHost host)
        {
            pluginHost = host;
            return true;
        }

        /// <summary>
        /// The plugin has no view of its own.
        /// </summary>
        public IView GetView(IDictionary<string, object> settings)
        {
            return null;
        }

        public ISettingsView GetSettingsView(IDictionary<string, object> settings, string directoryPath)
        {
            return new EmailerSettingsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        public IOptionsView GetOptionsView(IDictionary<string, object> settings)
        {
            return new EmailerOptionsView(pluginHost, settings ?? new Dictionary<string, object>());
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        /// <summary>
        /// The minutes of the rule: Inactivity, Schedule and Burst each keep their own.
        /// </summary>
        internal static decimal GetMinutes(IDictionary<string, object> settings, SendingRule rule)
        {
            string key = rule == SendingRule.Inactivity ? EmailerSettingKeys.SettingInactivityMinutes : rule == SendingRule.Schedule ? EmailerSettingKeys.SettingScheduleMinutes : EmailerSettingKeys.SettingBurstMinutes;
            return Math.Min(EmailerSettingKeys.MinutesPerWeek, Math.Max(0m, settings.GetSetting(key, 1m)));
        }

        /// <summary>
        /// Expands the plugin's own placeholders, then the event's macros; Count is the number
        /// of events in the e-mail.
        /// </summary>
        internal static string ExpandText(string text, MonitoringEventArgs eventDetail, int count)
        {
            text = PluginNamePattern.Replace(text ?? String.Empty, AssemblyOptions.PLUGIN_NAME);
            text = ShortDirectoryPattern.Replace(text, Path.GetFileName((eventDetail.DirectoryPath ?? String.Empty).TrimEnd('/', '\\')));
            return Macros.Expand(text, eventDetail, count);
        }

        /// <summary>
        /// Whether the text holds a bad macro, the plugin's own placeholders apart.
        /// </summary>
        internal static bool HasInvalidMacros(string text)
        {
            text = PluginNamePattern.Replace(text ?? String.Empty, String.Empty);
            return Macros.HasInvalidMacros(ShortDirectoryPattern.Replace(text, String.Empty));
        }

        /// <summary>
        /// One e-mail for the events: subject and message expanded with the last event, then one
        /// line per event; the files still there attached when asked.
        /// </summary>
        internal MailMessage BuildMessage(IList<MonitoringEventArgs> events)
        {
            MonitoringEventArgs last = events[events.Count - 1];
            var mail = new MailMessage();
            foreach (string address in EmailerServerSettings.SplitAddresses(toAddresses))
            {
                mail.To.Add(address);
            }

            mail.Subject = ExpandText(subject, last, events.Count).Replace('\r', ' ').Replace('\n', ' ');
            var body = new StringBuilder(ExpandText(message, last, events.Count));
            body.AppendLine().AppendLine();
            foreach (MonitoringEventArgs eventDetail in events)
            {
                body.AppendLine(Macros.Expand(EventLineFormat, eventDetail));
            }

            mail.Body = body.ToString();
            if (htmlMessage)
            {
                string html = "<html><body>" + WebUtility.HtmlEncode(mail.Body).Replace(Environment.NewLine, "<br/>") + "</body></html>";
                mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(html, Encoding.UTF8, "text/html"));
            }

            if (attachFiles)
            {
                foreach (string file in events.Where(e => (e.EventType & MonitoringEventTypes.Deleted) == 0).Select(e => e.FullPath).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    if (File.Exists(file))
                    {
                        mail.Attachments.Add(new Attachment(file));
                    }
                }
            }

            return mail;
        }

        private List<MonitoringEventArgs> TakePending()
        {
            var batch = new List<MonitoringEventArgs>(pending);
            pending.Clear();
            return batch;
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            List<MonitoringEventArgs> batch;
            lock (sync)
            {
                if (paused)
                {
                    return;
                }

                batch = TakePending();
                burstOpen = false;
            }

            if (batch.Count > 0)
            {
                Send(batch);
            }
        }

        private void Send(IList<MonitoringEventArgs> events)
        {
            try
            {
                using (MailMessage mail = BuildMessage(events))
                {
                    server.Send(mail);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "E-mail of {0} event(s) could not be sent through {1}:{2}.", events.Count, server.Server, server.Port);
            }
        }
    }
}
