/*
 * Declares the Netapi32 functions and the managed copies of their native records that the
 * enumerators use to list a server's open files, sessions and shares. Each enumerator calls an
 * Enum function that fills a buffer the API allocates, reads the records out one by one with
 * Marshal.PtrToStructure, then passes the pointer to NetApiBufferFree. USE_INFO_2 is different: it
 * is passed by reference to NetUseAdd rather than read from such a buffer.
 */
namespace SyroNor.Core.Monitoring.Helpers
{
	using System;
	using System.Runtime.InteropServices;

    internal class NativeMethods
    {
		/// <summary>
		/// Records are read by position from the native buffer, so field order and types must match
		/// the native level 3 file record. Structs default to sequential layout, which gives 32
		/// bytes per entry in a 64-bit process (three ints, four bytes of padding, two pointers)
		/// and 20 bytes in a 32-bit one.
		/// </summary>
		internal struct NetFileData3
		{
			public int id;
			public int permissions;
			public int locksCount;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string path;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string userName;
		}

		/// <summary>
		/// This is the level 502 session record, and the same positional rule applies. The four
		/// uints sit between the two pairs of string pointers, and idleTime and activeTime are in
		/// seconds.
		/// </summary>
		internal struct NetSessionData502
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string computerName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string userName;
			public uint openedObjectsCount;
			public uint activeTime;
			public uint idleTime;
			public uint userFlags;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string clientType;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string transportName;
		}

		internal struct NetShareData2
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string netName;
			public int type;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string remark;
			public int permissions;
			public int maxUsers;
			public int currentUsers;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string path;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string password;
		}

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		internal struct USE_INFO_2
		{
			internal string ui2_local;
			internal string ui2_remote;
			internal string ui2_password;
			internal uint ui2_status;
			internal uint ui2_asg_type;
			internal uint ui2_refcount;
			internal uint ui2_usecount;
			internal string ui2_username;
			internal string ui2_domainname;
		}

		/// <summary>
		/// Releases a buffer the API allocated. The enumerators call it after copying records out,
		/// whatever status the Enum call returned.
		/// </summary>
		[DllImport("Netapi32.dll", EntryPoint="NetApiBufferFree", SetLastError=true)]
		internal static extern int NetApiBufferFree(IntPtr bufptr);

		/// <summary>
		/// A null servername means the local machine. A non-null basePath limits the results to
		/// files under that path.
		/// </summary>
		[DllImport("Netapi32.dll", EntryPoint="NetFileEnum", CharSet=CharSet.Unicode, SetLastError=true)]
		internal static extern int NetFileEnum(
			string servername,
			string basePath,
			string username,
			int level,
			ref IntPtr bufptr,
			int prefmaxlen,
			out int entriesread,
			out int totalentries,
			IntPtr resume_handle);

		[DllImport("Netapi32.dll", EntryPoint="NetFileGetInfo", CharSet=CharSet.Unicode, SetLastError=true)]
		internal static extern int NetFileGetInfo(
			string servername,
			int fileid,
			int level,
			ref IntPtr bufptr);

		[DllImport("Netapi32.dll", EntryPoint="NetSessionEnum", SetLastError=true)]
		internal static extern int NetSessionEnum(
			[MarshalAs(UnmanagedType.LPWStr), In] string servername,
			[MarshalAs(UnmanagedType.LPWStr), In] string UncClientName,
			[MarshalAs(UnmanagedType.LPWStr), In] string username,
			int level,
			out IntPtr bufptr,
			int prefmaxlen,
			out int entriesread,
			out int totalentries,
			IntPtr resume_handle);

		[DllImport("Netapi32.dll", EntryPoint="NetShareEnum", SetLastError=true)]
		internal static extern int NetShareEnum(
			[MarshalAs(UnmanagedType.LPWStr), In] string serverName,
			int level,
			ref IntPtr bufPtr,
			int prefmaxlen,
			out int entriesread,
			out int totalentries,
			IntPtr resume_handle);

		[DllImport("NetApi32.dll", EntryPoint="NetUseAdd", CharSet=CharSet.Unicode, SetLastError=true)]
		internal static extern uint NetUseAdd(string UncServerName, uint Level, ref NativeMethods.USE_INFO_2 Buf, out uint ParmError);

		[DllImport("NetApi32.dll", EntryPoint="NetUseDel", CharSet=CharSet.Unicode, SetLastError=true)]
		internal static extern uint NetUseDel(string UncServerName, string UseName, uint ForceCond);
	}
}
