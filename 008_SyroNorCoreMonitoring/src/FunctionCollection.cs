/*
 * Opens a connection to a remote path with the given credentials through a native call and keeps
 * that path, so that Dispose can cancel the connection. ExtractActivator must run first, or
 * DetachIcon acts on the empty connectionName.
 */
using System;
using System.Runtime.InteropServices;
using StoreStream;

namespace SyroNor.Core.Monitoring
{
    internal sealed class FunctionCollection : IDisposable
    {
        private bool isDisposed;
        private string connectionName = string.Empty;

        public FunctionCollection()
        {
        }

        public void Dispose()
        {
            // Disconnect runs only on the first Dispose, and its result is ignored. If DetachIcon
            // throws, isDisposed stays false.
            if (!isDisposed)
            {
                var disconnected = DetachIcon();
            }

            isDisposed = true;
            GC.SuppressFinalize(this);
        }

        public bool ExtractActivator(string remotePath, string userName, string password, string domain)
        {
            try
            {
                ConfigEditor resource = default(ConfigEditor);
                resource.rootLock = remotePath;
                // The path is stored before the call, so Dispose still tries to disconnect it when
                // connecting failed.
                connectionName = remotePath;
                resource.cj = userName;
                resource.userDataSet = password;
                resource.syncObjectHandle = domain;
                resource.ch = (uint) FunctionManager.ExtractActivator(3252);
                resource.previousCancel = (uint) FunctionManager.ExtractActivator(3256);
                uint parameterError;
                // Returns true only when the native status equals the value from
                // FunctionManager.ExtractActivator(3264). Other statuses come back as false, not
                // as exceptions.
                return StoreStream.ExtractActivator(null, (uint) FunctionManager.ExtractActivator(3260), ref resource, out parameterError) ==
                       FunctionManager.ExtractActivator(3264);
            }
            catch
            {
                // Only a managed exception from the interop call lands here. It is rethrown as the
                // DialogQueue exception carrying the last Win32 error.
                throw DialogQueue.ExtractActivator(Marshal.GetLastWin32Error(),
                                         NetworkSettings.ExtractActivator(14295));
            }
        }

        public bool DetachIcon()
        {
            try
            {
                uint result = StoreStream.ExtractActivator(null, connectionName, (uint) FunctionManager.ExtractActivator(3268));
                return result == FunctionManager.ExtractActivator(3272);
            }
            catch
            {
                throw DialogQueue.ExtractActivator(Marshal.GetLastWin32Error(),
                                         NetworkSettings.ExtractActivator(14410));
            }
        }
    }
}
