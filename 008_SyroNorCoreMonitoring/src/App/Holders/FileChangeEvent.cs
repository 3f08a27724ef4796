using System;
using System.Globalization;
using SyroNor.Core.Plugin;

namespace App.Holders
{
    /// <summary>
    /// A default instance skips these constructors, so its paths are null rather than empty.
    /// </summary>
    internal struct FileChangeEvent
    {
        public FileChangeEvent(DateTime eventTime, 
                               MonitoringEventTypes eventType, 
                               bool isSynthetic, 
                               string originatingFullPath, 
                               string fullPath)
          : this(eventType, 
                 isSynthetic, 
                 originatingFullPath, 
                 fullPath)
        {
         EventTime = eventTime;               
        }
        
        public FileChangeEvent(DateTime eventTime, 
                                MonitoringEventTypes eventType, 
                                bool isSynthetic, 
                                string originatingFullPath, 
                                string fullPath, 
                                string oldFullPath)
                  : this(eventType, 
                         isSynthetic, 
                         originatingFullPath, 
                         fullPath)
        {
            // Replaces the stamp from the chained constructor; the given time is kept as it is.
            EventTime = eventTime;
            // Must follow the chained constructor, which resets OldFullPath to empty.
            OldFullPath = oldFullPath ?? string.Empty;
        }

        /// <summary>
        /// ": this()" zero-initialises the struct so the auto-property setters below may run before
        /// every backing field is assigned. EventTime defaults to the current local time, the time
        /// the queue compares with file times and hands to plugins.
        /// </summary>
        public FileChangeEvent(MonitoringEventTypes eventType, 
                               bool isSynthetic, 
                               string originatingFullPath, 
                               string fullPath)
          : this()
        {
            EventTime = DateTime.Now;
            EventType = eventType;
            IsSynthetic = isSynthetic;
            OriginatingFullPath = originatingFullPath ?? string.Empty;
            FullPath = fullPath ?? string.Empty;
            OldFullPath = string.Empty;
        }

        public DateTime EventTime { get; private set; }
        public MonitoringEventTypes EventType { get; private set; }
        public string OriginatingFullPath { get; private set; }
        public string FullPath { get; private set; }
        public string OldFullPath { get; private set; }
        public bool IsSynthetic { get; private set; }

        /// <summary>
        /// True when the event's path is a folder that exists now.
        /// </summary>
        public bool IsDirectory
        {
            get { return !string.IsNullOrEmpty(OriginatingFullPath) && System.IO.Directory.Exists(OriginatingFullPath); }
        }

        public override string ToString()
        {
            // Invariant culture keeps the timestamp text independent of the current culture; paths
            // are left out.
            return string.Concat(new object[]
                        {
                            EventTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                            ": ",
                            EventType,
                            ": ",
                            IsSynthetic
                        });
        }
    }
}
