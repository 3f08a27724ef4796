// Statistics was missing: what a monitor counts while it runs (FileSystemMonitor.Stats).
using System;
using System.Threading;

using SyroNor.Core.Plugin;

namespace SyroNor.Core.Monitoring
{
    /// <summary>
    /// Counts of a monitor's events and the time and path of the last ones.
    /// </summary>
    [Serializable]
    public sealed class Statistics
    {
        private long eventsReceived;
        private long eventsRaised;

        /// <summary>Events taken from the watchers' queue.</summary>
        public long EventsReceived { get { return Interlocked.Read(ref eventsReceived); } }

        /// <summary>Events handed to subscribers and plugins.</summary>
        public long EventsRaised { get { return Interlocked.Read(ref eventsRaised); } }

        /// <summary>Time of the last event taken from the queue.</summary>
        public DateTime LastEventTime { get; private set; }

        /// <summary>The last event handed on.</summary>
        public MonitoringEventArgs LastEvent { get; private set; }

        /// <summary>The last new file seen, and when.</summary>
        public string LastNewFile { get; private set; }

        public DateTime LastNewFileTime { get; private set; }

        internal void Received(DateTime time)
        {
            Interlocked.Increment(ref eventsReceived);
            LastEventTime = time;
        }

        internal void Add(MonitoringEventArgs e)
        {
            Interlocked.Increment(ref eventsRaised);
            LastEvent = e;
        }

        internal void NewFile(string path, DateTime time)
        {
            LastNewFile = path;
            LastNewFileTime = time;
        }
    }
}
