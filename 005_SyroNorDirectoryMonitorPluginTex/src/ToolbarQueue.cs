/*
 * Reports whether two native pointers differ.
 */
using System;
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class ToolbarQueue
    {
        /// <summary>
        /// Compares the raw values, so IntPtr.Zero against IntPtr.Zero gives false and any two
        /// different addresses give true.
        /// </summary>
        static internal bool DeployForm(IntPtr fontList, IntPtr windowSet)
        {
            return fontList != windowSet;
        }
    }
}
