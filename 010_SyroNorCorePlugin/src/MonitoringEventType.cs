/*
 * Bit flags for the kinds of monitoring event. Each kind has its own bit, so several kinds can
 * combine in one value.
 */
using System;

namespace SyroNor.Core.Plugin
{
	/// <summary>
	/// For example, NewFile | Deleted is 1 + 4 = 5, and None (0) means no kind is set.
	/// </summary>
	[Flags]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames")]
	public enum MonitoringEventType
	{
		[LocalizedDescription("NONE")]
		None = 0,
		[LocalizedDescription("NEW")]
		NewFile = 1 << 0,
		[LocalizedDescription("MODIFIED")]
		Modified = 1 << 1,
		[LocalizedDescription("DELETED")]
		Deleted = 1 << 2,
		[LocalizedDescription("RENAMED")]
		Renamed = 1 << 3,
		[LocalizedDescription("ACCESSED")]
		Accessed = 1 << 4
	}
}
