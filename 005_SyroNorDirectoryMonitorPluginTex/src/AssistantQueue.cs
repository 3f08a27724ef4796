/*
 * Holds one shared static Exception slot that any code in this assembly can read or overwrite.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.Utility.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class AssistantQueue
    {
        internal static Exception fontList;
    }
}
