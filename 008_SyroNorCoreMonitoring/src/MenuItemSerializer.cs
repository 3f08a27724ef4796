/*
 * Manages one network connection. FindConfig fills a PackageHelper.DeviceEditor with the local
 * name, remote name, comment and provider and passes it to PackageHelper.FindConfig, remembering
 * the local name. LoadPlugin later passes that remembered name to the other
 * PackageHelper.FindConfig overload, and Dispose calls LoadPlugin at most once. Failures in either
 * call surface as the exception built by ImageList.FindConfig.
 */
#region Using Directives

using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Resources;
using System.Security.Cryptography;
using System.Xml.XPath;

using SyroNor.Core.Monitoring.NetworkEnumerators;

using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Utility;

#endregion

namespace SyroNor.Core.Monitoring
{
    internal sealed class MenuItemSerializer : IDisposable
    {
        /// <summary>
        /// Set after the first Dispose, so repeat calls skip LoadPlugin.
        /// </summary>
        private Boolean disposed;
        /// <summary>
        /// Stays empty until FindConfig runs, so disposing an unused instance passes an empty name
        /// to LoadPlugin.
        /// </summary>
        private String connectionName = String.Empty;

        public void Dispose()
        {
            if (disposed == false)
            {
                Boolean disconnected = LoadPlugin();
            }

            disposed = true;

            GC.SuppressFinalize(this);
        }

        public Boolean FindConfig(String localName, String remoteName, String comment, String provider)
        {
            try
            {
                PackageHelper.DeviceEditor resource;
                resource = new PackageHelper.DeviceEditor();

                // The name is stored before the call, so Dispose still uses it even when the
                // connection attempt fails.
                connectionName = localName;

                resource.optionsCount = localName;
                resource.bi = remoteName;
                resource.fontMap = comment;
                resource.optionsPosition = provider;

                resource.bg = (UInt32)DriveEditor.FindConfig(2284);
                resource.namesMap = (UInt32)DriveEditor.FindConfig(2288);

                UInt32 outputFlags;
                // Success means the returned code equals the configured value; the out flags are
                // discarded.
                return (Int32)PackageHelper.FindConfig((String)null, (UInt32)DriveEditor.FindConfig(2292), ref resource, out outputFlags) == DriveEditor.FindConfig(2296);
            }
            catch
            {
                // The bare catch replaces any exception with the one from ImageList.FindConfig, so
                // the original is not the one rethrown.
                throw ImageList.FindConfig(DomainStream.FindConfig(), ServerSet.FindConfig(12105));
            }
        }

        public Boolean LoadPlugin()
        {
            try
            {
                UInt32 result = PackageHelper.FindConfig((String)null, connectionName, (UInt32)DriveEditor.FindConfig(2300));
                return (Int32)result == DriveEditor.FindConfig(2304);
            }
            catch
            {
                throw ImageList.FindConfig(DomainStream.FindConfig(), ServerSet.FindConfig(12220));
            }
        }
    }
}
