/*
 * Lists a server's shares at level 2 as NetShare2 objects. It returns the native status and a list
 * that stays empty unless that status is Success.
 */
namespace SyroNor.Core.Monitoring.NetworkEnumerators
{
	using SyroNor.Core.Monitoring.Helpers;
    using System;
	using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal static class NetShareEnumerator
    {
        public static NetworkErrorCode EnumNetShares2(string serverName, out List<NetShare2> shares)
        {
            int entriesread;
			int totalentries; 
			IntPtr bufPtr = IntPtr.Zero;
			shares = new List<NetShare2>();
			NetworkErrorCode networkErrorCode = (NetworkErrorCode)NativeMethods.NetShareEnum(serverName, 2, ref bufPtr, -1, out entriesread, out totalentries, IntPtr.Zero);

			if (networkErrorCode == NetworkErrorCode.Success)
			{
				for (int i = 0; i < entriesread; i++)
				{
					NativeMethods.NetShareData2 data2 = new NativeMethods.NetShareData2();
					// Level 2 records are 56 bytes each on 64-bit, padding included, so entry i is
					// read at i × 56 bytes from the buffer start.
					IntPtr ptr = new IntPtr(bufPtr.ToInt64() + (i * Marshal.SizeOf(data2)));
					data2 = (NativeMethods.NetShareData2)Marshal.PtrToStructure(ptr, typeof(NativeMethods.NetShareData2));
					shares.Add(new NetShare2(ref data2));
				}
			}

			NativeMethods.NetApiBufferFree(bufPtr);
			return networkErrorCode;
		}
	}
}
