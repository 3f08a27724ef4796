// MonitoringResources, Resources and Messages were missing: the monitor's defaults and the plain
// texts FileSystemMonitor.Control.cs and MappedDrive.cs log. The texts are this project's own wording.
namespace SyroNor.Core.Monitoring
{
    /// <summary>
    /// Default settings of a new <see cref="FileSystemMonitor"/>.
    /// </summary>
    internal static class MonitoringResources
    {
        /// <summary>Milliseconds between two passes over the event queue.</summary>
        internal const double DefaultStatSyncInterval = 500;

        /// <summary>Milliseconds between two folder snapshots.</summary>
        internal const double DefaultWorkerInterval = 300000;

        internal const bool DefaultCompressionEnabled = false;

        internal const bool DefaultEncryptionEnabled = false;

        internal const bool DefaultEnabled = true;

        /// <summary>How often a failed watcher is switched on again before it reports failure.</summary>
        internal const int DefaultFileSystemWatcherRetry = 3;

        /// <summary>Bytes, the System.IO watcher's own default.</summary>
        internal const int DefaultInternalBufferSize = 8192;
    }

    /// <summary>
    /// Texts of <see cref="FileSystemMonitor.ToString"/> and of the monitor's log lines.
    /// </summary>
    internal static class Resources
    {
        internal const string Running = "Running";
        internal const string Stopped = "Stopped";
        internal const string FileSystemMonitorToStringPath = " monitor of '";
        internal const string FileSystemMonitorToStringOptions = "' (";
        internal const string FileSystemMonitorToStringDueToInactiveness = "inactivity events, ";
        internal const string FileSystemMonitorToStringSnapshots = "snapshots, ";
        internal const string FileSystemMonitorToStringUserDetection = "user detection, ";
        internal const string FileSystemMonitorToStringQueueInterval = "queue interval ms: ";
        internal const string FileSystemMonitorToStringEventCount = ", events: ";
        internal const string FileSystemMonitorToStringNoCountAvailable = "none";
        internal const string FileSystemMonitorToStringEnd = ")";
        internal const string StoppedFileSystemMonitoring = "Stopped monitoring '{0}' ({1}).";
        internal const string UnableToSetLastAccessTimeForGoodCitizenshipWithUncPath = "Could not write the last snapshot time to the share.";
        internal const string PasswordProtectedServiceNotStartedDueToErrorCouldBeTransient = "Could not connect to the share as {0}; the monitor is not started (the error may pass).";
    }

    /// <summary>
    /// Texts of the share connection errors (App.Holders.MappedDrive).
    /// </summary>
    internal static class Messages
    {
        internal const string CANNOT_CONNECT_TO_RESOURCE = "Cannot connect to the network resource, error ";
        internal const string CANNOT_DISCONNECT_RESOURCE = "Cannot disconnect from the network resource, error ";
        internal const string PERIOD_SPACE = ". ";
        internal const string RESOURCE_USED = "The resource is already connected with other credentials.";
    }
}
