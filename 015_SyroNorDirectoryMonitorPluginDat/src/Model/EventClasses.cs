namespace SyroNor.DirectoryMonitor.Plugin.Database.Model
{
    using SyroNor.Core.Plugin;
    using ServiceStack.DataAnnotations;

    /// <summary>
    /// A watched folder; each event row points at the folder it happened in.
    /// </summary>
    [Alias("Directory")]
    internal sealed class Directory
    {
        public Directory()
        {
        }

        public Directory(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Directory ID of this record.
        /// </summary>
        [Alias("DirectoryId")]
        [Sequence("DirectoryId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Full path of the watched folder.
        /// </summary>
        [Alias("Path")]
        [StringLength(4000)]
        [Required]
        public string Path { get; set; }
    }

    /// <summary>
    /// A kind of event (Created, Changed, ...), stored by its name.
    /// </summary>
    [Alias("EventType")]
    internal sealed class EventType
    {
        public EventType()
        {
        }

        public EventType(MonitoringEventTypes eventType)
        {
            Name = eventType.ToString();
        }

        /// <summary>
        /// Event type ID of this record.
        /// </summary>
        [Alias("EventTypeId")]
        [Sequence("EventTypeId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Name of the event type.
        /// </summary>
        [Alias("Name")]
        [Index(Unique = true)]
        [StringLength(100)]
        [Required]
        public string Name { get; set; }
    }

    /// <summary>
    /// A user who caused events.
    /// </summary>
    [Alias("UserInfo")]
    internal sealed class UserInfo
    {
        public UserInfo()
        {
        }

        public UserInfo(string name)
        {
            Name = name;
        }

        /// <summary>
        /// User ID of this record.
        /// </summary>
        [Alias("UserId")]
        [Sequence("UserId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Name of user.
        /// </summary>
        [Alias("Name")]
        [Index(Unique = true)]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }
    }

    /// <summary>
    /// A process that caused events.
    /// </summary>
    [Alias("ProcessInfo")]
    internal sealed class ProcessInfo
    {
        public ProcessInfo()
        {
        }

        public ProcessInfo(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Process ID of this record.
        /// </summary>
        [Alias("ProcessId")]
        [Sequence("ProcessId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Name of the process.
        /// </summary>
        [Alias("Name")]
        [Index(Unique = true)]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }
    }

    /// <summary>
    /// One monitoring event: when, which file, and who caused it.
    /// </summary>
    [Alias("EventInfo")]
    internal sealed class EventInfo
    {
        /// <summary>
        /// Event ID of this record.
        /// </summary>
        [Alias("EventId")]
        [Sequence("EventId")]
        [PrimaryKey]
        [AutoIncrement]
        public long Id { get; set; }

        /// <summary>
        /// Time of the event.
        /// </summary>
        [Alias("EventTime")]
        [Required]
        public System.DateTime EventTime { get; set; }

        /// <summary>
        /// Full path of the file or folder.
        /// </summary>
        [Alias("Path")]
        [StringLength(4000)]
        public string Path { get; set; }

        /// <summary>
        /// Former full path of a renamed file or folder.
        /// </summary>
        [Alias("OldPath")]
        [StringLength(4000)]
        public string OldPath { get; set; }

        /// <summary>
        /// Watched folder.
        /// </summary>
        [Alias("DirectoryId")]
        [Required]
        [References(typeof(Directory))]
        public long DirectoryId { get; set; }

        /// <summary>
        /// Kind of event.
        /// </summary>
        [Alias("EventTypeId")]
        [Required]
        [References(typeof(EventType))]
        public long EventTypeId { get; set; }

        /// <summary>
        /// User who caused the event, when known.
        /// </summary>
        [Alias("UserId")]
        [References(typeof(UserInfo))]
        public long? UserId { get; set; }

        /// <summary>
        /// Process that caused the event, when known.
        /// </summary>
        [Alias("ProcessId")]
        [References(typeof(ProcessInfo))]
        public long? ProcessId { get; set; }
    }
}
