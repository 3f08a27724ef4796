namespace SyroNor.DirectoryMonitor.Plugin.Database.Model
{
    using System;
    using Helpers;
    using ServiceStack.DataAnnotations;

    /// <summary>
    /// Auditing info belonging to a monitoring event, such as which automated process
    /// or person triggered a specific monitoring event.
    /// </summary>
    [Alias("TrackingInfo")]
    internal sealed class TrackingInfo
    {
        public TrackingInfo()
        {
        }

        /// <summary>
        /// Tracking ID of this record.
        /// </summary>
        [Alias("TrackingId")]
        [Sequence("TrackingId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Event ID.
        /// </summary>
        [Alias("EventId")]
        [Required]
        [References(typeof(EventInfo))]
        public long EventId { get; set; }

        /// <summary>
        /// Name of user.
        /// </summary>
        [Alias("UserName")]
        [StringLength(255)]
        public string UserName { get; set; }

        /// <summary>
        /// Name of user's machine.
        /// </summary>
        [Alias("MachineName")]
        [StringLength(255)]
        public string MachineName { get; set; }
        
        /// <summary>
        /// IP address of the host machine. In case of multiple ip addresses, it should be the primary.
        /// </summary>
        [Alias("IpAddress1")]
        [StringLength(30)]
        public string IpAddressPrimary { get; set; }

        /// <summary>
        /// Secondary IP address of the host machine. Optional and only used in case of multiple ip addresses.
        /// </summary>
        [Alias("IpAddress2")]
        [StringLength(30)]
        public string IpAddressSecondary { get; set; }
    }

    /// <summary>
    /// Extended auditing info belonging to a monitoring event, such as which automated process
    /// or person triggered a specific monitoring event. It is used to store longer strings
    /// whilst TrackingInfo enforces a smaller maximum character size. 
    /// </summary>
    [Alias("UserInfoExtra")]
    internal sealed class UserInfoExtra
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInfoExtra"/> class.
        /// </summary>
        public UserInfoExtra()
        {
            // Each string column is marked Required, so this constructor fills all three with
            // StringSlot.Value. A default-built instance then holds a value in every column.
            // EventId stays 0 until it is set.
            Name = StringSlot.Value;
            MachineName = StringSlot.Value;
            IpAddress = StringSlot.Value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInfoExtra"/> class.
        /// </summary>
        /// <param name="eventId">Event ID.</param>
        /// <param name="name">Name of user.</param>
        /// <param name="machineName">Name of user's machine.</param>
        /// <param name="ipAddress">IP address of the host machine.</param>
        public UserInfoExtra(long eventId, string name, string machineName, string ipAddress)
        {
            // The lower bound comes from LineToken.FindConfig(1700); any eventId below it is rejected
            // before any field is set, so a failed call leaves no partly built object.
            if (eventId < LineToken.FindConfig(1700))
            {
                // The message says "null", but a long cannot be null. This branch is reached only
                // when the value falls below the bound.
                throw new ArgumentException("The event ID field cannot be null", "eventId");
            }

            // Both null and the empty string are rejected, even though the thrown type names only
            // null. MachineName and IpAddress are not checked here, yet their columns are marked
            // Required.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // Strings are stored as given. Lengths of up to 512 and 45 characters are not checked
            // here, so longer values reach the database unchanged.
            EventId = eventId;
            Name = name;
            MachineName = machineName;
            IpAddress = ipAddress;
        }

        /// <summary>
        /// Event ID.
        /// </summary>
        [Alias("EventId")]
        [Required]
        [References(typeof(EventInfo))]
        [PrimaryKey]
        public long EventId { get; set; }

        /// <summary>
        /// Name of user.
        /// </summary>
        [Alias("Name")]
        [StringLength(512)]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Name of user's machine.
        /// </summary>
        [Alias("MachineName")]
        [StringLength(512)]
        [Required]
        public string MachineName { get; set; }

        /// <summary>
        /// IP address of the host machine.
        /// </summary>
        [Alias("IpAddress")]
        [StringLength(45)]
        [Required]
        public string IpAddress { get; set; }
    }

    /// <summary>
    /// Database version info of the installation.
    /// </summary>
    [Alias("Version")]
    internal sealed class DatabaseVersion
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseVersion"/> class.
        /// </summary>
        public DatabaseVersion()
        {
            Version = GetType().Assembly.GetName().Version.ToString();
            // This is local time, not UTC, so the stored install date depends on the machine's
            // time zone.
            InstallDate = DateTime.Now;
        }
        
        /// <summary>
        /// Database version deployment ID of this record.
        /// </summary>
        [Alias("VersionId")]
        [Sequence("VersionId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Database version.
        /// </summary>
        [Alias("Version")]
        [Index(Unique = true)]
        [StringLength(32)]
        public string Version { get; set; }

        /// <summary>
        /// Install date.
        /// </summary>
        [Alias("InstallDate")]
        public DateTime InstallDate { get; set; }
    }
}
