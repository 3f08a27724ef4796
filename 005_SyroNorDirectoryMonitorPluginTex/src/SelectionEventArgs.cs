/*
 * Returns a byte array's length as a UIntPtr.
 */
using System;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.Utility.UI;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class SelectionEventArgs
    {
        /// <summary>
        /// Length is never negative, so the cast keeps its value: 16 bytes give 16. A null array
        /// throws NullReferenceException.
        /// </summary>
        static internal UIntPtr DeployForm(byte[] fontList)
        {
            return (UIntPtr)fontList.Length;
        }
    }
}
