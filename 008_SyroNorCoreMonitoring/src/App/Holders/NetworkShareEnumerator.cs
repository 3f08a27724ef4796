/*
 * Lists a server's shares by calling the Windows NetShareEnum function at level 502. It copies
 * each record into a managed list, frees the native buffer, and returns the enumeration's status
 * code.
 */
namespace App.Holders
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	using SyroNor.Core.Monitoring.NetworkEnumerators;

	internal static class NetworkShareEnumerator
	{
		internal static NetworkErrorCode EnumerateShares(string serverName, out List<NetApiNative.ShareInfo502> entries)
		{
			int entriesRead, totalRead;
			IntPtr buffer = IntPtr.Zero;

			entries = new List<NetApiNative.ShareInfo502>();

			NetworkErrorCode result = (NetworkErrorCode)NetApiNative.NetShareEnum(
				serverName, 502, ref buffer,
				NetApiNative.MaxPreferredLength,
				out entriesRead,
				out totalRead,
				IntPtr.Zero);

			if (result == NetworkErrorCode.Success)
			{
				// Only a Success result fills the list. Entry i is read from buffer + i × record
				// size, so with 24-byte records the second starts 24 bytes in.
				for (int i = 0; i < entriesRead; i += 1)
				{
					NetApiNative.ShareInfo502 entry = default(NetApiNative.ShareInfo502);

					entry = (NetApiNative.ShareInfo502)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + (i * Marshal.SizeOf(entry))),
						typeof(NetApiNative.ShareInfo502));

					entries.Add(entry);
				}
			}

			// The buffer is released before returning any status, and a nonzero free result raises
			// Win32Exception instead.
			var errorCode = NetApiNative.NetApiBufferFree(buffer);

			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode, nameof(NetApiNative.NetApiBufferFree));
			}

			return result;
		}
	}
}
