/*
 * Returns the runtime type handle of the Properties.Resources class.
 */
using System;
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class NetworkContext
    {
        /// <summary>
        /// The handle comes from typeof, so no instance is needed and every call yields the same
        /// handle.
        /// </summary>
        static internal RuntimeTypeHandle DeployForm()
        {
            return typeof(Properties.Resources).TypeHandle;
        }
    }
}
