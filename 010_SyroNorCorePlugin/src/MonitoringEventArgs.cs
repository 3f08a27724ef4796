using System;
using System.IO;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// The detail of one monitoring event: raised by the monitor, stored by the host's event
    /// store and handed to every plugin and view.
    /// </summary>
    public class MonitoringEventArgs : EventArgs
    {
        private string fullPath = String.Empty;
        private string oldFullPath = String.Empty;
        private bool fileDeleted;

        /// <summary>
        /// Creates an event stamped with the current time.
        /// </summary>
        /// <param name="isRunning">Whether the monitor runs; a subscriber clears it to ask the monitor to stop.</param>
        public MonitoringEventArgs(bool isRunning)
        {
            IsRunning = isRunning;
            EventTime = DateTime.Now;
            DirectoryPath = String.Empty;
            FileName = String.Empty;
            OldFileName = String.Empty;
        }

        /// <summary>
        /// Creates an event of the given monitor.
        /// </summary>
        /// <param name="monitor">The monitor that raises the event.</param>
        /// <param name="isRunning">Whether the monitor runs.</param>
        public MonitoringEventArgs(object monitor, bool isRunning)
            : this(isRunning)
        {
            Monitor = monitor;
        }

        /// <summary>
        /// Creates the event of a running monitor for the watched directory.
        /// </summary>
        /// <param name="directoryPath">The watched directory.</param>
        /// <param name="fileDeleted">True when the file is gone, so its size is not read from disk.</param>
        public static MonitoringEventArgs Create(string directoryPath, bool fileDeleted)
        {
            return new MonitoringEventArgs(true) { DirectoryPath = directoryPath ?? String.Empty, fileDeleted = fileDeleted };
        }

        /// <summary>The monitor that raised the event (null for events read back from the store).</summary>
        public object Monitor { get; private set; }

        /// <summary>When the event happened.</summary>
        public DateTime EventTime { get; set; }

        /// <summary>The event time, under the monitor's name for it.</summary>
        public DateTime Timestamp
        {
            get { return EventTime; }
            set { EventTime = value; }
        }

        /// <summary>The event time, under the name the monitor sets it by.</summary>
        public DateTime DateTime
        {
            get { return EventTime; }
            set { EventTime = value; }
        }

        /// <summary>The watched directory the event came from.</summary>
        public string DirectoryPath { get; set; }

        /// <summary>The kind of event.</summary>
        public MonitoringEventTypes EventType { get; set; }

        /// <summary>
        /// The full path of the file or directory. Setting it also sets FileName and, for a file
        /// that is still there, FileSize.
        /// </summary>
        public string FullPath
        {
            get { return fullPath; }
            set
            {
                fullPath = value ?? String.Empty;
                FileName = Path.GetFileName(fullPath);
                FileSize = 0;
                if (!fileDeleted)
                {
                    try
                    {
                        var info = new FileInfo(fullPath);
                        if (info.Exists)
                        {
                            FileSize = info.Length;
                        }
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                    catch (ArgumentException) { }
                    catch (NotSupportedException) { }
                }
            }
        }

        /// <summary>
        /// The full path, set without touching FileName, FileSize or the disk (for events read
        /// back from the store).
        /// </summary>
        public string FullPathFast
        {
            get { return fullPath; }
            set { fullPath = value ?? String.Empty; }
        }

        /// <summary>The file (or directory) name.</summary>
        public string FileName { get; set; }

        /// <summary>The file size in bytes.</summary>
        public long FileSize { get; set; }

        /// <summary>The path before a rename. Setting it also sets OldFileName.</summary>
        public string OldFullPath
        {
            get { return oldFullPath; }
            set
            {
                oldFullPath = value ?? String.Empty;
                OldFileName = Path.GetFileName(oldFullPath);
            }
        }

        /// <summary>The file name before a rename.</summary>
        public string OldFileName { get; set; }

        /// <summary>Who made the change, when known.</summary>
        public UserInformation User { get; set; }

        /// <summary>True for an event the monitor made up itself (e.g. from a snapshot) rather than one the file system reported.</summary>
        public bool IsSyntheticEvent { get; set; }

        /// <summary>Whether the monitor runs; a subscriber clears it to ask the monitor to stop.</summary>
        public bool IsRunning { get; set; }

        /// <summary>
        /// A code for what happened to which item, whatever the time: equal for two events of the
        /// same kind on the same paths.
        /// </summary>
        public int GetUniqueCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (int)EventType;
                hash = hash * 31 + (DirectoryPath ?? String.Empty).GetHashCode();
                hash = hash * 31 + fullPath.GetHashCode();
                hash = hash * 31 + oldFullPath.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// A code from the event's values (kind, paths and time), so the same event read twice
        /// gives the same code.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return GetUniqueCode() * 31 + EventTime.Ticks.GetHashCode();
            }
        }
    }
}
