using System;
using Diagnostics.Interop;

namespace SyroNor.Core.Plugin
{
	/// <summary>
	/// Enumeration of the possible monitoring event types
	/// </summary>
	[Flags]
	[Serializable]
	public enum MonitoringEventTypes
	{
		/// <summary>
		/// No monitoring event
		/// </summary>
		[Description("NONE")]		
		None = 0,
		/// <summary>
		/// A new file has been added to the directory
		/// </summary>
		[Description("NEW")]		
		NewFile = 1,
		/// <summary>
		/// A file has been modified in the directory
		/// </summary>
		[Description("MODIFIED")]		
		Modified = 2,
		/// <summary>
		/// A file has been deleted from the directory
		/// </summary>
		[Description("DELETED")]		
		Deleted = 4,
		/// <summary>
		/// A file has been renamed in the directory
		/// </summary>
		[Description("RENAMED")]		
		Renamed = 8,
        /// <summary>
        /// A file has been accessed in the directory
        /// </summary>
        [Description("ACCESSED")]
        Accessed = 16,
        /// <summary>
        /// A system directory has detected a new file
        /// </summary>
        [Description("NEW")]
        SystemNewFile = 32,
        /// <summary>
        /// A plugin has detected a directory inactivity event
        /// </summary>
        [Description("INACTIVE")]
        Inactive = 64
	}
}
