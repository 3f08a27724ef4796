/*
 * Enumerates entries for a server and client through an unmanaged call that fills a native buffer.
 * It then copies each fixed-size record from that buffer into a managed list, frees the buffer and
 * returns the call's status. The entries list is assigned before the call, so it is set even when
 * the call fails.
 */
using System;
using System.Collections.Generic;
using SyroNor.Core.Monitoring.NetworkEnumerators;

namespace SyroNor.Core.Monitoring
{
    internal static class ControlInvoker
    {
        internal static NetworkErrorCode FindConfig(String serverName, String clientName, out List<PackageHelper.ConfigConverter> entries) {
            Int32 entriesRead;
            Int32 totalEntries;
            IntPtr buffer = IntPtr.Zero;

            entries = VectorInfo.FindConfig();

            // The raw status is cast to NetworkErrorCode, and records are read only when it equals
            // NetworkErrorCode.FindConfig.
            var result = (NetworkErrorCode) PackageHelper.CopySolution(serverName, clientName, null, DriveEditor.FindConfig(2232), ref buffer, DriveEditor.FindConfig(2236), out entriesRead, out totalEntries, IntPtr.Zero);
            IntPtr entryPointer = default(IntPtr);
            if (result == NetworkErrorCode.FindConfig)
            {
                for (var index = DriveEditor.FindConfig(2240); index < entriesRead; index += DriveEditor.FindConfig(2244))
                {
                    var entry = default(PackageHelper.ConfigConverter);
                    // Each record's address is the buffer start plus index times the struct's
                    // size. For example, index 2 with a 24-byte record lies 48 bytes in.
                    ServerCollection.FindConfig(ref entryPointer, AspectLoader.FindConfig(ref buffer) + index * OptionsInfo.FindConfig((object)entry));
                    entry = (PackageHelper.ConfigConverter) ControlQueue.FindConfig(entryPointer, LineEventArgs.FindConfig(typeof(PackageHelper.ConfigConverter).TypeHandle));
                    OutlineSite.FindConfig(entries, entry);
                }
            }
            // The buffer is freed on both success and failure. A nonzero free result throws
            // instead of returning the status.
            var freeResult = PackageHelper.FindConfig(buffer);
            if (freeResult != 0)
                throw ImageList.FindConfig(freeResult, ServerSet.FindConfig(11758));
            return result;
        }
    }
}
