namespace SyroNor.DirectoryMonitor.Common
{
    /// <summary>
    /// Values CreateEventsDatabase uses to decide what to do with an events database: it starts
    /// at <see cref="NoAction"/> and adds <see cref="ColumnCountRecordsValid"/> for each column
    /// the MonitoringEvents table has.
    /// </summary>
    internal static class DatabaseUpgradeHelper
    {
        /// <summary>The starting value.</summary>
        internal const int NoAction = 0;

        /// <summary>Added for each column found.</summary>
        internal const int ColumnCountRecordsValid = 1;

        /// <summary>The v1.2/v1.3 table: all columns of today's table but IpAddress.</summary>
        internal const int ColumnCountInvalidVersionValid = 11;

        /// <summary>No MonitoringEvents table at all: the tables are created.</summary>
        internal const int ColumnCountInvalidVersionInvalid = 0;
    }
}
