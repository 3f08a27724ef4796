/*
 * Lists the sessions on a server for the given user name. It calls the Windows NetSessionEnum
 * function at level 502, copies each record into a managed list, and frees the native buffer
 * before returning the enumeration's status.
 */
namespace App.Holders
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	using SyroNor.Core.Monitoring.NetworkEnumerators;

	internal static class NetworkSessionEnumerator
	{
		internal static NetworkErrorCode EnumerateSessions(string serverName, string userName, out List<NetApiNative.SessionInfo502> entries)
		{
			int entriesRead, totalRead;
			IntPtr buffer = IntPtr.Zero;

			entries = new List<NetApiNative.SessionInfo502>();

			NetworkErrorCode result = (NetworkErrorCode)NetApiNative.NetSessionEnum(
				serverName, null, userName, 502, out buffer,
				NetApiNative.MaxPreferredLength,
				out entriesRead,
				out totalRead,
				IntPtr.Zero);

			if (result == NetworkErrorCode.Success)
			{
				// Records sit back to back, so entry i starts i × record size bytes into the
				// buffer. The loop runs only on Success, and any other code returns an empty list.
				for (int i = 0; i < entriesRead; i += 1)
				{
					NetApiNative.SessionInfo502 entry = default(NetApiNative.SessionInfo502);

					entry = (NetApiNative.SessionInfo502)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + (i * Marshal.SizeOf(entry))),
						typeof(NetApiNative.SessionInfo502));

					entries.Add(entry);
				}
			}

			// The free runs on every path after the call, and a nonzero free result throws
			// Win32Exception, so the caller never sees the enumeration's own code.
			var errorCode = NetApiNative.NetApiBufferFree(buffer);

			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode, nameof(NetApiNative.NetApiBufferFree));
			}

			return result;
		}
	}
}
