/*
 * Holds process-wide static slots, with each class wrapping one static field of a framework,
 * monitoring or plugin type, plus two small helpers: one allocates a string array of a given
 * length and one tests two Guids for equality. The fields are static, so every reader shares a
 * single value per class, and the reference-typed ones read as null until something assigns them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SyroNor.Core.Logging;
using SyroNor.Core.Monitoring;
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Common
{
    internal sealed class ActionHelper
    {
        internal static System.ComponentModel.ISynchronizeInvoke idDisposed;
    }
    internal sealed class AspectFactory
    {
        internal static System.Threading.Timer idDisposed;
    }
    internal sealed class AssemblyEditor
    {
        internal static MonitoringEventArgs idDisposed;
    }
    internal sealed class AssistantStack
    {
        internal static System.Security.Principal.SecurityIdentifier idDisposed;
    }
    internal sealed class BuilderContext
    {
        internal static System.ServiceProcess.ServiceController idDisposed;
    }
    internal sealed class CommandEditor
    {
        internal static System.ComponentModel.Composition.Primitives.ComposablePartCatalog idDisposed;
    }
    internal sealed class ContextInfo
    {
        internal static System.Timers.ElapsedEventHandler idDisposed;
    }
    internal sealed class DatabaseTree
    {
        internal static System.IO.FileSystemWatcher idDisposed;
    }
    internal sealed class DeploymentSet
    {
        internal static EventHandler<PluginErrorEventArgs> idDisposed;
    }
    internal sealed class DialogCollection
    {
        internal static System.Reflection.AssemblyName idDisposed;
    }
    internal sealed class DirectorySettings
    {
        internal static System.Func<MonitoringEventArgs, bool> idDisposed;
    }
    internal sealed class DockingPaneEditor
    {
        internal static System.IO.FileSystemEventHandler idDisposed;
    }
    internal sealed class DriveFactory
    {
        internal static System.Net.IWebProxy idDisposed;
    }
    internal sealed class FileToken
    {
        /// <summary>
        /// Every element of the returned array starts as null. A length of zero gives an empty
        /// array, and a negative length throws OverflowException when the array is allocated.
        /// </summary>
        internal static string[] ExtractActivator(int idDisposed)
        {
            return (new string[idDisposed]);
        }
    }
    internal sealed class FormContext
    {
        internal static FileSystemMonitor idDisposed;
    }
    internal sealed class ImageTable
    {
        /// <summary>
        /// Guid is a value type, so neither argument can be null, and the equality compares the
        /// full 128-bit value, giving true only when all 16 bytes match.
        /// </summary>
        internal static bool ExtractActivator(Guid idDisposed, Guid rootLock)
        {
            return (idDisposed == rootLock);
        }
    }
    internal sealed class LineLayout
    {
        internal static System.IO.MemoryStream idDisposed;
    }
    internal sealed class LineSerializer
    {
        internal static System.Func<System.ServiceProcess.ServiceController, bool> idDisposed;
    }
}
