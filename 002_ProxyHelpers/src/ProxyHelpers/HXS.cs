/*
 * Provides three static slots for a byte array, an ExecuteApplicationsSettingsView and an
 * Exception; each slot holds one value for the whole process, and assigning a new value replaces
 * the old one.
 */
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications.UI;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
namespace ProxyHelpers {
    internal sealed class ByteArrayHolder { internal static byte[] Value; }
    internal sealed class SettingsViewHolder { internal static ExecuteApplicationsSettingsView Value; }
    internal sealed class ExceptionHolder { internal static Exception Value; }
}
