#region Using Directives

using System;

#endregion 

namespace SyroNor.Core.Monitoring
{
    /// <summary>
    /// Defines the index values for the ReplacementStrings array of an
    /// Event Log Entry.
    /// </summary>
    [Serializable]
    enum EventLogEntryPosition
    {
        /// <summary>
        /// Values are positions in the ReplacementStrings array; gaps such as 3 to 5 are fields
        /// that are not read.
        /// </summary>
        SID = 0,
        UserName = 1,
        Domain = 2,
        ObjectPath = 6,
        ProcessName = 15
    }

} // END NAMESPACE
