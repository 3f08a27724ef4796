using System;
using System.ComponentModel;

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
		[LocalizedDescription("NONE")]		
		None = 0,
		/// <summary>
		/// A new file has been added to the directory
		/// </summary>
		[LocalizedDescription("NEW")]		
		NewFile = 1,
		/// <summary>
		/// A file has been modified in the directory
		/// </summary>
		[LocalizedDescription("MODIFIED")]		
		Modified = 2,
		/// <summary>
		/// A file has been deleted from the directory
		/// </summary>
		[LocalizedDescription("DELETED")]		
		Deleted = 4,
		/// <summary>
		/// A file has been renamed in the directory
		/// </summary>
		[LocalizedDescription("RENAMED")]		
		Renamed = 8,
        /// <summary>
        /// A file has been accessed in the directory
        /// </summary>
        [LocalizedDescription("ACCESSED")]
        Accessed = 16,
        /// <summary>
        /// A system directory has detected a new file
        /// </summary>
        [LocalizedDescription("NEW")]
        SystemNewFile = 32,
        /// <summary>
        /// A plugin has detected a directory inactivity event
        /// </summary>
        [LocalizedDescription("INACTIVE")]
        Inactive = 64,

        // The names below are the ones the monitor (008), the host (014) and the plugins use.
        // File events carry the plain kind; directory events carry the kind joined with
        // Directories, so a monitor's filter (e.g. Created | Directories) holds both.
        [LocalizedDescription("NEW")]
        Created = NewFile,
        [LocalizedDescription("MODIFIED")]
        Changed = Modified,
        [LocalizedDescription("INACTIVE")]
        Inactivity = Inactive,
        [LocalizedDescription("DIRECTORIES")]
        Directories = 128,
        [LocalizedDescription("ERROR")]
        Error = 256,
        [LocalizedDescription("UNINITIALISED")]
        Uninitialised = 512,
        [LocalizedDescription("POLL")]
        Poll = 1024,
        [LocalizedDescription("SNAPSHOT")]
        Snapshot = 2048,
        [LocalizedDescription("ATTRIBUTES_CHANGED")]
        AttributesChanged = 4096,
        [LocalizedDescription("ATTRIBUTES_READONLY")]
        AttributesReadonly = 8192,
        [LocalizedDescription("ATTRIBUTES_SYSTEM")]
        AttributesSystem = 16384,
        [LocalizedDescription("ACLS_CHANGED")]
        AclsChanged = 32768,
        [LocalizedDescription("EXTENSION_SHORTENED")]
        ExtensionShortened = 65536,
        [LocalizedDescription("OWNERSHIP_ELEVATION")]
        OwnershipElevation = 131072,

        [LocalizedDescription("NEW")]
        FileCreated = Created,
        [LocalizedDescription("MODIFIED")]
        FileChanged = Changed,
        [LocalizedDescription("DELETED")]
        FileDeleted = Deleted,
        [LocalizedDescription("RENAMED")]
        FileRenamed = Renamed,
        [LocalizedDescription("DIRECTORY_NEW")]
        DirectoryCreated = Created | Directories,
        [LocalizedDescription("DIRECTORY_MODIFIED")]
        DirectoryChanged = Changed | Directories,
        [LocalizedDescription("DIRECTORY_DELETED")]
        DirectoryDeleted = Deleted | Directories,
        [LocalizedDescription("DIRECTORY_RENAMED")]
        DirectoryRenamed = Renamed | Directories,

        // The grid log's names (011 GridLogView) for the same events.
        [LocalizedDescription("NEW")]
        FileAddedEvent = FileCreated,
        [LocalizedDescription("MODIFIED")]
        FileModifiedEvent = FileChanged,
        [LocalizedDescription("DELETED")]
        FileDeletedEvent = FileDeleted,
        [LocalizedDescription("RENAMED")]
        FileRenamedEvent = FileRenamed,
        [LocalizedDescription("DIRECTORY_NEW")]
        DirectoryAddedEvent = DirectoryCreated,
        [LocalizedDescription("DIRECTORY_DELETED")]
        DirectoryDeletedEvent = DirectoryDeleted,
        [LocalizedDescription("DIRECTORY_RENAMED")]
        DirectoryRenamedEvent = DirectoryRenamed
	}
}
