/*
 * Asks a native call for a server's entries, copies each from the returned unmanaged buffer into a
 * DatabaseStack, frees the buffer and returns the native status. ResourceOptions matches paths
 * against this list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SyroNor.Core.Monitoring.NetworkEnumerators;
using StoreStream;

namespace SyroNor.Core.Monitoring
{
    internal static class ConfigContext
    {
        internal static NetworkErrorCode ExtractActivator(string server, out List<DatabaseStack> shares)
        {
            var buffer = IntPtr.Zero;
            int entriesRead, totalEntries;
            // The list is assigned before the native call, so the caller gets it back even when
            // the status is not success.
            shares = Memory.ExtractActivator();
            var result = (NetworkErrorCode)StoreStream.ExtractActivator(server, FunctionManager.ExtractActivator(3232), ref buffer,
                                                       FunctionManager.ExtractActivator(3236), out entriesRead, out totalEntries,
                                                       IntPtr.Zero);
            if (result == NetworkErrorCode.Success)
            {
                for (var index = FunctionManager.ExtractActivator(3240); index < entriesRead; index += FunctionManager.ExtractActivator(3244))
                {
                    var share = new DatabaseStack();
                    // Entries sit back to back, so entry index begins at buffer plus index times
                    // the marshaled struct size; a 24-byte struct puts index 2 at offset 48.
                    var current = new IntPtr(buffer.ToInt64() + index * Marshal.SizeOf(share));
                    share = (DatabaseStack)Marshal.PtrToStructure(current, typeof(DatabaseStack));
                    shares.Add(share);
                }
            }

            // The buffer is freed whatever the status. A failed free throws, but a failed
            // enumeration shows only in the returned code.
            var freeResult = StoreStream.ExtractActivator(buffer);
            if (freeResult != 0)
            {
                throw DialogQueue.ExtractActivator(freeResult, NetworkSettings.ExtractActivator(14180));
            }
            return result;
        }
    }
}
