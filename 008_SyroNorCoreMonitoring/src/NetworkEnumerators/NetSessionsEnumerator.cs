/*
 * Lists a server's sessions at level 502 as NetSession502 objects, copying each record out of the
 * API buffer before the buffer is freed. The returned list is empty unless the status is Success.
 */
namespace SyroNor.Core.Monitoring.NetworkEnumerators
{
	using SyroNor.Core.Monitoring.Helpers;
	using System;
	using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal static class NetSessionsEnumerator
    {
        public static NetworkErrorCode EnumNetSessions502(string serverName, string clientName, out List<NetSession502> sessions)
        {
            int entriesread;
			int totalentries;
			IntPtr bufptr = IntPtr.Zero;
			sessions = new List<NetSession502>();
			NetworkErrorCode networkErrorCode;
			networkErrorCode = (NetworkErrorCode)NativeMethods.NetSessionEnum(serverName, null, clientName, 502, out bufptr, -1, out entriesread, out totalentries, IntPtr.Zero);

			if (networkErrorCode == NetworkErrorCode.Success)
			{
				for (int i = 0; i < entriesread; i++)
				{
					NativeMethods.NetSessionData502 structure = new NativeMethods.NetSessionData502();
					// The stride is the marshalled record size: 48 bytes on 64-bit (four pointers
					// and four uints), so entry 2 starts 96 bytes in.
					IntPtr ptr = new IntPtr(bufptr.ToInt64() + (i * Marshal.SizeOf(structure)));
					structure = (NativeMethods.NetSessionData502)Marshal.PtrToStructure(ptr, typeof(NativeMethods.NetSessionData502));
					sessions.Add(new NetSession502(ref structure));
				}
			}

			NativeMethods.NetApiBufferFree(bufptr);
			return networkErrorCode;
        }
    }
}
