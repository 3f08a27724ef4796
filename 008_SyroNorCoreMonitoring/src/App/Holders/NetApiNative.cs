/*
 * Declares the Netapi32 calls used to list a server's shares, sessions and open files, and to add
 * or remove a network connection, together with the structures their buffers are read into. The
 * three enumeration calls allocate a buffer and return its pointer along with an entry count. The
 * caller reads that many structures of the matching level from the buffer and releases it with
 * NetApiBufferFree. Every call reports failure through its status code rather than by throwing.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;

#endregion 

namespace App.Holders
{

    /// <summary>
    /// Native declarations for the Windows Network Management API.
    /// </summary>
    internal static class NetApiNative
    {
        /// <summary>
        /// Matches MAX_PREFERRED_LENGTH, so the enumeration call allocates a buffer large enough
        /// for all entries instead of capping its size.
        /// </summary>
        internal const int MaxPreferredLength = -1;
        internal const int Unspecified = 0;

        /// <summary>
        /// Releases a buffer that NetShareEnum, NetSessionEnum or NetFileEnum allocated. Any string
        /// read from that buffer must be copied out before this call.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetApiBufferFree", SetLastError = true)]
        internal static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// The level argument chooses the entry layout, and level 502 pairs with ShareInfo502. The
        /// resume handle is a raw pointer, so IntPtr.Zero keeps no continuation state.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetShareEnum", SetLastError = true)]
        internal static extern int NetShareEnum(
            [In] [MarshalAs(UnmanagedType.LPWStr)] string serverName,
            int level,
            ref IntPtr bufferPointer,
            int preferredMaxLength,
            out int entriesRead,
            out int totalEntries,
            IntPtr resumeHandle);

        /// <summary>
        /// No CharSet is set here, so each string parameter carries its own LPWStr attribute to
        /// reach the Unicode entry point.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetSessionEnum", SetLastError = true)]
        internal static extern int NetSessionEnum(
            [In] [MarshalAs(UnmanagedType.LPWStr)] string serverName,
            [In] [MarshalAs(UnmanagedType.LPWStr)] string clientName,
            [In] [MarshalAs(UnmanagedType.LPWStr)] string userName,
            int level,
            out IntPtr bufferPointer,
            int preferredMaxLength,
            out int entriesRead,
            out int totalEntries,
            IntPtr resumeHandle);

        /// <summary>
        /// CharSet.Unicode gives all string parameters the same wide-string marshalling that the
        /// per-parameter attributes give NetSessionEnum. Level 3 pairs with FileInfo3.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetFileEnum", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int NetFileEnum(
            string serverName,
            string basePath,
            string userName,
            int level,
            ref IntPtr bufferPointer,
            int preferredMaxLength,
            out int entriesRead,
            out int totalEntries,
            IntPtr resumeHandle);

        /// <summary>
        /// The structure is passed by reference, so the API reads it in place. When the status
        /// reports an invalid parameter, parameterError identifies the offending field.
        /// </summary>
        [DllImport("NetApi32.dll", EntryPoint = "NetUseAdd", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint NetUseAdd(
            string serverName,
            uint level,
            ref UseInfo2 buffer,
            out uint parameterError);

        /// <summary>
        /// forceCondition decides how to treat a connection that still has open files or devices.
        /// </summary>
        [DllImport("NetApi32.dll", EntryPoint = "NetUseDel", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint NetUseDel(
            string serverName,
            string useName,
            uint forceCondition);

        /// <summary>
        /// Field order must match the native level-3 file structure, because each entry is read
        /// sequentially from the buffer.
        /// </summary>
        internal struct FileInfo3
        {
            internal int Id;
            internal int Permissions;
            internal int NumLocks;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string PathName;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string UserName;
        }

        /// <summary>
        /// Layout must match the native level-502 share structure that NetShareEnum fills; adding,
        /// removing or reordering a field shifts every later entry read from the buffer.
        /// </summary>
        internal struct ShareInfo502
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string NetName;
            internal int Type;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Remark;
            internal int Permissions;
            internal int MaxUses;
            internal int CurrentUses;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Path;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Password;
            // Without the last two fields every entry after the first is read at the wrong offset.
            internal int Reserved;
            /// <summary>
            /// Left as a raw pointer that is not marshalled; it points into the API buffer and
            /// becomes invalid once that buffer is freed.
            /// </summary>
            internal IntPtr SecurityDescriptor;
        }

        /// <summary>
        /// Layout must match the native level-502 session structure that NetSessionEnum fills; the
        /// unsigned fields and string pointers are read in this order.
        /// </summary>
        internal struct SessionInfo502
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string ClientName;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string UserName;
            internal uint OpenCount;
            /// <summary>
            /// Time and IdleTime are durations in seconds as reported by the session API.
            /// </summary>
            internal uint Time;
            internal uint IdleTime;
            internal uint UserFlags;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string ClientType;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Transport;
        }

        /// <summary>
        /// Sequential Unicode layout makes every string field a wide-character pointer in the order
        /// the native level-2 use structure expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct UseInfo2
        {
            internal string LocalName;
            internal string RemoteName;
            internal string Password;
            internal uint Status;
            internal uint AssignmentType;
            internal uint RefCount;
            internal uint UseCount;
            internal string UserName;
            internal string DomainName;
        }
    }

} // END NAMESPACE
