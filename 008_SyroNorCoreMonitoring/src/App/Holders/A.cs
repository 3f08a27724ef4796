/*
 * Gathers process-wide static slots (a file handle, a type, text, a handler, a property map, a WMI
 * event watcher and a share list) alongside Win32 file and directory-change constants and a
 * P/Invoke binding for ReadDirectoryChangesW. Each slot is a plain static field with no locking,
 * so it is null until some caller assigns it, and every reader sees the last value written.
 */
namespace App.Holders
{
    /// <summary>
    /// Keeps the handle in a SafeFileHandle so the native handle is released on Dispose or
    /// finalization, not only by an explicit close call.
    /// </summary>
    internal sealed class FileHandleHolder10
    {
        internal static Microsoft.Win32.SafeHandles.SafeFileHandle FileHandle;
    }

    internal sealed class TypeHolder25
    {
        internal static System.Type Type;
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute(".NET Framework", "4.5.2")]
    [global::System.Security.Permissions.SecurityPermissionAttribute(global::System.Security.Permissions.SecurityAction.LinkDemand, Flags=global::System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    internal static class WatchFlagsA
    {
        /// <summary>
        /// The FileAction values are exclusive codes, not bits: a change record carries exactly one
        /// of 1 to 5, so compare with equality rather than masking.
        /// </summary>
        public const int FileActionAdded = 1;

        public const int FileActionRemoved = 2;

        public const int FileActionModified = 3;

        public const int FileActionRenamedOld = 4;

        public const int FileActionRenamedNew = 5;

        /// <summary>
        /// The NotifyChange values are single bits meant to be OR-ed into a filter; for example
        /// FileName 1 plus LastWrite 16 gives 17.
        /// </summary>
        public const int NotifyChangeFileName = 1;

        public const int NotifyChangeDirName = 2;

        /// <summary>
        /// Name is the union of FileName 1 and DirName 2, so 3 matches both file and directory
        /// renames.
        /// </summary>
        public const int NotifyChangeName = 3;

        public const int NotifyChangeAttributes = 4;

        public const int NotifyChangeSize = 8;

        public const int NotifyChangeLastWrite = 16;

        public const int NotifyChangeLastAccess = 32;

        public const int NotifyChangeCreation = 64;

        public const int NotifyChangeSecurity = 256;
    }

    internal static class WatchFlagsB
    {
        /// <summary>
        /// Several access rights share a bit because Win32 reads that bit differently on a file and
        /// on a directory (read data versus list directory), so these duplicates are intentional.
        /// </summary>
        public const int FileListDirectory = 1;

        public const int FileReadData = 1;

        public const int FileAddFile = 2;

        public const int FileWriteData = 2;

        public const int FileAddSubdirectory = 4;

        public const int FileAppendData = 4;

        public const int FileCreatePipeInstance = 4;

        public const int FileReadEa = 8;

        public const int FileWriteEa = 16;

        public const int FileExecute = 32;

        public const int FileTraverse = 32;

        public const int FileDeleteChild = 64;

        public const int FileReadAttributes = 128;

        public const int FileWriteAttributes = 256;

        public const int FileShareRead = 1;

        public const int FileShareWrite = 2;

        public const int FileShareDelete = 4;

        public const int FileAttributeReadOnly = 1;

        public const int FileAttributeHidden = 2;

        public const int FileAttributeSystem = 4;

        public const int FileAttributeDirectory = 16;

        public const int FileAttributeArchive = 32;

        public const int FileAttributeNormal = 128;

        public const int FileAttributeTemporary = 256;

        public const int FileAttributeCompressed = 2048;

        public const int FileAttributeOffline = 4096;

        public const int NotifyChangeFileName = 1;

        public const int NotifyChangeDirName = 2;

        public const int NotifyChangeAttributes = 4;

        public const int NotifyChangeSize = 8;

        public const int NotifyChangeLastWrite = 16;

        public const int NotifyChangeLastAccess = 32;

        public const int NotifyChangeCreation = 64;

        public const int NotifyChangeSecurity = 256;

        public const int FileActionAdded = 1;

        public const int FileActionRemoved = 2;

        public const int FileActionModified = 3;

        public const int FileActionRenamedOld = 4;

        public const int FileActionRenamedNew = 5;

        public const int FileCaseSensitiveSearch = 1;

        public const int FileCasePreservedNames = 2;

        public const int FileUnicodeOnDisk = 4;

        public const int FilePersistentAcls = 8;

        public const int FileFileCompression = 16;

        public const int OpenExisting = 3;

        public const int OpenAlways = 4;

        /// <summary>
        /// Write-through is the top bit, 0x80000000, which in a signed int is the negative minimum
        /// value; OR-ing it with the other flags still yields the intended bit pattern.
        /// </summary>
        public const int FileFlagWriteThrough = -2147483648;

        public const int FileFlagOverlapped = 1073741824;

        public const int FileFlagNoBuffering = 536870912;

        public const int FileFlagRandomAccess = 268435456;

        public const int FileFlagSequentialScan = 134217728;

        public const int FileFlagDeleteOnClose = 67108864;

        /// <summary>
        /// Win32 only lets CreateFile open a directory handle when backup semantics is set, and a
        /// directory-change read needs a directory handle.
        /// </summary>
        public const int FileFlagBackupSemantics = 33554432;

        public const int FileFlagPosixSemantics = 16777216;

        public const int FileTypeUnknown = 0;

        public const int FileTypeDisk = 1;

        public const int FileTypeChar = 2;

        public const int FileTypePipe = 3;

        /// <summary>
        /// Remote is a bit OR-ed onto a base file type, so mask it off before comparing against
        /// Disk, Char or Pipe.
        /// </summary>
        public const int FileTypeRemote = 32768;

        public const int RemoteFileFlag = 32768;

        /// <summary>
        /// The parameters follow the native order: directory handle, buffer, buffer length,
        /// watch-subtree flag, notify filter, bytes returned, overlapped block and completion
        /// routine. SetLastError lets Marshal.GetLastWin32Error report the cause after a false
        /// return, and unsafe is needed for the NativeOverlapped pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint="ReadDirectoryChangesW", CharSet=global::System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute(".NET Framework", "4.5.2")]
        public static unsafe extern bool ReadDirectoryChanges(global::Microsoft.Win32.SafeHandles.SafeFileHandle p0, global::System.Runtime.InteropServices.HandleRef p1, int p2, int p3, int p4, out int p5, global::System.Threading.NativeOverlapped* p6, global::System.Runtime.InteropServices.HandleRef p7);
    }

    internal sealed class TextHolder59
    {
        internal static string Text;
    }

    internal sealed class ValueHolder60
    {
        internal static ChangeHandler Value;
    }

    internal sealed class PropertyMapHolder63
    {
        internal static System.Collections.Generic.IDictionary<string, object> Properties;
    }

    internal sealed class WatcherHolder78
    {
        /// <summary>
        /// The System.Management watcher raises WMI events only after it is started, and it keeps
        /// listening until it is stopped.
        /// </summary>
        internal static System.Management.ManagementEventWatcher Watcher;
    }

    internal sealed class ListHolder89
    {
        internal static System.Collections.Generic.List<NetApiNative.ShareInfo502> List;
    }
}
