using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.InteropServices;

using Alphaleonis.Win32.Network;

using SyroNor.Core.Monitoring;

namespace App.Holders
{
    /// <summary>
    /// Establishes a connection to a shared disk resource.  
    /// </summary>
    internal sealed class MappedDrive: IDisposable
    {
        private const int NO_ERROR = 0;
        private const uint USE_INFO_LEVEL_2 = 2;
        private const uint USE_DISKDEV = 0;
        private const uint USE_LOTS_OF_FORCE = 2;
        private const int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;
        private const int ERROR_NOT_SUPPORTED = 50;

        private bool disposed;
        private DriveConnection driveConnection;
        private string remoteName = string.Empty;

        public MappedDrive()
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Disconnect from the network resource
        /// </summary>
        public void Dispose()
        {
            if(!disposed)
            {
                try
                {
                    if(driveConnection == null)
                    {
                        DeleteConnection();
                        this.remoteName = string.Empty;
                    }
                    else
                    {
                        driveConnection.Dispose();
                        driveConnection = null;
                    }
                }
                catch(Win32Exception)
                {}
            }
            // Set even when cleanup threw, so a second Dispose does nothing.
            disposed = true;

            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Connect to a network share.
        /// </summary>
        /// <param name="share">The remote share to connect to.</param>
        /// <param name="userId">The user name.</param>
        /// <param name="domain">The domain of the user.</param>
        /// <param name="password">The password of the user.</param>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "directorymonitor", Justification = "URL")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "faq", Justification = "URL")]
        public void Connect(string share, string userId, string domain, string password)
        {
            if(this.driveConnection != null)
            {
                driveConnection.Dispose();
                driveConnection = null;
            }
            
            // remoteName still holds the previous share here, so its net use is deleted before the
            // new one is added.
            DeleteConnection();

            uint result = NO_ERROR;
            int error = NO_ERROR;

            NetApiNative.UseInfo2 info = new NetApiNative.UseInfo2();
            remoteName = share;
            // A null local name connects without assigning a drive letter.
            info.LocalName = null;
            info.RemoteName = share;
            info.UserName = userId;
            // An empty domain is passed as null.
            info.DomainName = String.Empty.Equals(domain) ? null : domain;
            info.Password = password;
            info.AssignmentType = USE_DISKDEV;
            info.UseCount = 0;

            uint parameterError;

            try
            {
                result = NetApiNative.NetUseAdd(null, USE_INFO_LEVEL_2, ref info, out parameterError);

                // Read straight after the call so later calls cannot overwrite it. It becomes the
                // exception code if the fallback also fails.
                error = Marshal.GetLastWin32Error();
            }
            catch (DllNotFoundException)
            {
                // netapi32 is Windows only: the connection falls back to DriveConnection, which
                // reports that it is not supported here.
                result = ERROR_NOT_SUPPORTED;
                error = ERROR_NOT_SUPPORTED;
            }

            if(result != NO_ERROR)
            {
                try
                {
                    // Only reached when NetUseAdd fails. On success driveConnection stays null,
                    // and Dispose releases the share through NetUseDel instead.
                    driveConnection = new DriveConnection(share,
                                    new NetworkCredential(userId, password, domain), 
                                    false);
                }
                catch(System.Net.NetworkInformation.NetworkInformationException)
                {
                    // The text carries NetUseAdd's result. Code 1219 means the share is already
                    // connected under other credentials.
                    throw new Win32Exception(error, String.Concat(Messages.CANNOT_CONNECT_TO_RESOURCE, 
                        result, Messages.PERIOD_SPACE, (int)result == ERROR_SESSION_CREDENTIAL_CONFLICT ? Messages.RESOURCE_USED : String.Empty));
                }
            }
        }

        /// <summary>
        /// Removes the current net use for remoteName with
        /// USE_LOTS_OF_FORCE, and throws a Win32Exception if that fails. With an empty remoteName
        /// it does nothing.
        /// </summary>
        private void DeleteConnection()
        {
            uint result = NO_ERROR;
            int error = NO_ERROR;

            if(!String.IsNullOrEmpty(remoteName))
            {
                try
                {
                    result = NetApiNative.NetUseDel(null, remoteName, USE_LOTS_OF_FORCE);
                    error = Marshal.GetLastWin32Error();
                }
                catch (DllNotFoundException)
                {
                    // Without netapi32 no connection was made, so there is none to remove.
                }
            }
            if(result != NO_ERROR)
            {
                throw new Win32Exception(error, Messages.CANNOT_DISCONNECT_RESOURCE + 
                                                        result + Messages.PERIOD_SPACE);
            }
        }
    }
}
