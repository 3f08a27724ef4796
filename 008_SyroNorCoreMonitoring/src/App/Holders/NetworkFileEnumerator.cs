/*
 * Lists the files open on a server under a base path. It calls the Windows NetFileEnum function at
 * level 3, copies each returned record into a managed list, and then frees the native buffer.
 */
namespace App.Holders
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	using SyroNor.Core.Monitoring.NetworkEnumerators;

	internal static class NetworkFileEnumerator
	{
		internal static NetworkErrorCode EnumerateOpenFiles(string serverName, string basePath, out List<NetApiNative.FileInfo3> files)
		{
			int entriesRead, totalRead;
			IntPtr buffer = IntPtr.Zero;

			files = new List<NetApiNative.FileInfo3>();

			NetworkErrorCode result = (NetworkErrorCode)NetApiNative.NetFileEnum(
				serverName, basePath, null, 3, ref buffer,
				NetApiNative.MaxPreferredLength,
				out entriesRead,
				out totalRead,
				IntPtr.Zero);

			if (result == NetworkErrorCode.Success)
			{
				// The list is filled only when the call returns Success, and any other code leaves
				// it empty. Record i is read at buffer + i × record size, so with 24-byte records
				// the third starts at offset 48.
				for (int i = 0; i < entriesRead; i += 1)
				{
					NetApiNative.FileInfo3 fileInfo = default(NetApiNative.FileInfo3);

					fileInfo = (NetApiNative.FileInfo3)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + (i * Marshal.SizeOf(fileInfo))),
						typeof(NetApiNative.FileInfo3));

					files.Add(fileInfo);
				}
			}

			// The free runs whatever the enumeration returned, and a nonzero result throws instead
			// of returning that status.
			var errorCode = NetApiNative.NetApiBufferFree(buffer);

			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode, nameof(NetApiNative.NetApiBufferFree));
			}

			return result;
		}
	}
}
