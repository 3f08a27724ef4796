namespace SyroNor.DirectoryMonitor.Plugin.Syslog
{
    /// <summary>
    /// Syslog facility codes (RFC 5424 section 6.2.1); the priority is facility * 8 + level.
    /// </summary>
    public enum SyslogFacility
    {
        Kernel = 0,
        User = 1,
        Mail = 2,
        Daemon = 3,
        Auth = 4,
        Syslog = 5,
        Printer = 6,
        News = 7,
        Uucp = 8,
        Cron = 9,
        AuthPriv = 10,
        Ftp = 11,
        Ntp = 12,
        Audit = 13,
        Alert = 14,
        Clock = 15,
        Local0 = 16,
        Local1 = 17,
        Local2 = 18,
        Local3 = 19,
        Local4 = 20,
        Local5 = 21,
        Local6 = 22,
        Local7 = 23
    }

    /// <summary>
    /// Syslog severity levels (RFC 5424 section 6.2.1).
    /// </summary>
    public enum SyslogLevel
    {
        Emergency = 0,
        Alert = 1,
        Critical = 2,
        Error = 3,
        Warning = 4,
        Notice = 5,
        Informational = 6,
        Debug = 7
    }

    /// <summary>
    /// The header put in front of each message.
    /// </summary>
    public enum SyslogHeaderFormat
    {
        /// <summary>BSD syslog: &lt;PRI&gt;Mmm dd hh:mm:ss HOST TAG: MSG</summary>
        Rfc3164 = 0,
        /// <summary>&lt;PRI&gt;1 TIMESTAMP HOST APP-NAME PROCID MSGID - MSG</summary>
        Rfc5424 = 1
    }
}
