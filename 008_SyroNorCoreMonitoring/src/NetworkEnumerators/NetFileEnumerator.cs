/*
 * Lists the files open on a server, optionally limited to a base path, as NetFile3 objects. The
 * caller always gets a list, which is empty on failure, along with the native status cast to
 * NetworkErrorCode.
 */
namespace SyroNor.Core.Monitoring.NetworkEnumerators
{
    using SyroNor.Core.Monitoring.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal static class NetFileEnumerator
    {
        public static NetworkErrorCode EnumNetFiles3(string serverName, string filePath, out List<NetFile3> files)
        {
            int entriesread;
			int totalentries;
			IntPtr bufptr = IntPtr.Zero;
			files = new List<NetFile3>();
			NetworkErrorCode networkErrorCode;
			// Requests level 3 with no user filter, -1 to get all entries in one buffer, and no
			// resume handle.
			networkErrorCode = (NetworkErrorCode)NativeMethods.NetFileEnum(serverName, filePath, null, 3, ref bufptr, -1, out entriesread, out totalentries, IntPtr.Zero);

			if (networkErrorCode == NetworkErrorCode.Success)
			{
				for (int i = 0; i < entriesread; i++)
				{
					NativeMethods.NetFileData3 netFileData3 = new NativeMethods.NetFileData3();
					// Entries lie back to back, so entry i starts at i times the marshalled size;
					// on 64-bit the third entry is at 2 × 32 = 64 bytes.
					IntPtr ptr = new IntPtr(bufptr.ToInt64() + i * Marshal.SizeOf(netFileData3));
					netFileData3 = (NativeMethods.NetFileData3)Marshal.PtrToStructure(ptr, typeof(NativeMethods.NetFileData3));
					files.Add(new NetFile3(ref netFileData3));
				}
			}

			NativeMethods.NetApiBufferFree(bufptr);
			return networkErrorCode;
        }
    }
}
