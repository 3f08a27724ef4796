/*
 * Returns the runtime type handle of TextLogSettingsView, taken from typeof so no view instance is
 * created.
 */
using System;
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class NodeSettings
    {
        static internal RuntimeTypeHandle DeployForm()
        {
            return typeof(TextLogSettingsView).TypeHandle;
        }
    }
}
