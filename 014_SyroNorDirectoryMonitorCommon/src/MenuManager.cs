using System;
using System.Reflection;
using System.Windows.Forms;
using SyroNor.Core.Logging;
using SyroNor.Core.Monitoring;
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Common
{
    internal sealed class MenuManager
    {
        /// <summary>
        /// The result is negative when the first date is earlier. Only ticks are subtracted and
        /// DateTimeKind is ignored, so subtracting a UTC value from a local value mixes offsets.
        /// </summary>
        internal static TimeSpan ExtractActivator(DateTime idDisposed, DateTime rootLock)
        {
            return (idDisposed - rootLock);
        }
    }
    internal sealed class MethodInvoker
    {
        internal static object idDisposed;
    }
    internal sealed class NodeResolver
    {
        /// <summary>
        /// The conversion is exact for every int, because decimal holds all 32-bit integers without
        /// rounding.
        /// </summary>
        internal static decimal ExtractActivator(int idDisposed)
        {
            return (decimal)idDisposed;
        }
    }
    internal sealed class OutlineConverter
    {
        internal static System.Threading.TimerCallback idDisposed;
    }
    internal sealed class Options
    {
        /// <summary>
        /// The length of a .NET array is never negative, so the uint cast cannot wrap. A null array
        /// throws NullReferenceException instead of returning zero.
        /// </summary>
        internal static UIntPtr ExtractActivator(System.Reflection.ParameterInfo[] idDisposed)
        {
            return (UIntPtr)(uint)idDisposed.Length;
        }
    }
    internal sealed class OptionsSite
    {
        /// <summary>
        /// Returns null when the object is not a ConstructorInfo, so callers must check the result
        /// rather than expect an exception.
        /// </summary>
        internal static System.Reflection.ConstructorInfo ExtractActivator(object idDisposed)
        {
            return (idDisposed as System.Reflection.ConstructorInfo);
        }
    }
    internal sealed class OutlineOptions
    {
        internal static System.RuntimeTypeHandle ExtractActivator()
        {
            return typeof(Delegate).TypeHandle;
        }
    }
    internal sealed class PageEditor
    {
        internal static System.Type idDisposed;
    }
    internal sealed class PathContext
    {
        /// <summary>
        /// This is a direct cast, unlike the "as" helpers. A wrong type throws
        /// InvalidCastException, while null passes through as null.
        /// </summary>
        internal static System.Management.ManagementObject ExtractActivator(object idDisposed)
        {
            return (System.Management.ManagementObject)idDisposed;
        }
    }
    internal sealed class PathSet
    {
        internal static Uri[] ExtractActivator(int idDisposed)
        {
            return (new Uri[idDisposed]);
        }
    }
#if false // Left out: System.Data.SqlServerCe is served by no registry here.
    internal sealed class PcitureLayout
    {
        internal static System.Data.SqlServerCe.SqlCeConnection idDisposed;
    }
#endif
    internal sealed class PluginConverter
    {
        internal static System.Char[] ExtractActivator(int idDisposed)
        {
            return (new char[idDisposed]);
        }
    }
    internal sealed class PluginService
    {
        /// <summary>
        /// Only ticks are compared and DateTimeKind is ignored. A UTC value and a local value
        /// showing the same clock time are therefore equal, and the same instant in two kinds
        /// compares unequal.
        /// </summary>
        internal static bool ExtractActivator(DateTime idDisposed, DateTime rootLock)
        {
            return (idDisposed != rootLock);
        }
    }
    internal sealed class ProjectProvider
    {
        internal static System.ComponentModel.Composition.Hosting.CompositionContainer idDisposed;
    }
    internal sealed class QueueConverter
    {
        internal static UIntPtr ExtractActivator(System.Reflection.FieldInfo[] idDisposed)
        {
            return (UIntPtr)(uint)idDisposed.Length;
        }
    }
    internal sealed class QueueResolver
    {
        internal static UIntPtr ExtractActivator(System.Byte[] idDisposed)
        {
            return (UIntPtr)(uint)idDisposed.Length;
        }
    }
    internal sealed class QueueScope
    {
        internal static string idDisposed;
    }
    internal sealed class RegistryService
    {
        internal static System.ComponentModel.Composition.Hosting.ExportProvider[] ExtractActivator(
            int idDisposed)
        {
            return (new System.ComponentModel.Composition.Hosting.ExportProvider[idDisposed]);
        }
    }
    internal sealed class ResourceAttribute
    {
        /// <summary>
        /// Null elements are joined as empty strings. A null array throws ArgumentNullException,
        /// and an empty array gives an empty string.
        /// </summary>
        internal static String ExtractActivator(string[] idDisposed)
        {
            return String.Concat(idDisposed);
        }
    }
    internal sealed class SelectionAttribute
    {
        internal static UIntPtr ExtractActivator(string[] idDisposed)
        {
            return (UIntPtr)(uint)idDisposed.Length;
        }
    }
    internal sealed class SelectionDesigner
    {
        internal static System.Byte[] idDisposed;
    }
    internal sealed class SelectionEventArgs
    {
        internal static System.Reflection.Emit.DynamicMethod idDisposed;
    }
    internal sealed class ServerLayout
    {
        internal static Exception idDisposed;
    }
    internal sealed class SolutionQueue
    {
        /// <summary>
        /// This follows the same tick-only rule as the != helper, so the two always give opposite
        /// results for the same pair of dates.
        /// </summary>
        internal static bool ExtractActivator(DateTime idDisposed, DateTime rootLock)
        {
            return (idDisposed == rootLock);
        }
    }
    internal sealed class SolutionSettings
    {
        /// <summary>
        /// Gives null for any object that is not a MethodBase, and both MethodInfo and
        /// ConstructorInfo pass.
        /// </summary>
        internal static System.Reflection.MethodBase ExtractActivator(object idDisposed)
        {
            return (idDisposed as System.Reflection.MethodBase);
        }
    }
    internal sealed class StoreTree
    {
        internal static int[] ExtractActivator(int idDisposed)
        {
            return (new int[idDisposed]);
        }
    }
    internal sealed class StubDesigner
    {
        internal static System.Timers.Timer idDisposed;
    }
    internal sealed class StubTree
    {
        /// <summary>
        /// OpCode is a struct, so every element starts as the default OpCode value rather than
        /// null.
        /// </summary>
        internal static System.Reflection.Emit.OpCode[] ExtractActivator(int idDisposed)
        {
            return (new System.Reflection.Emit.OpCode[idDisposed]);
        }
    }
#if false // Left out: the proxy settings form SyroNor.DirectoryMonitor.Common.UI.ProxyForm is not in the repo.
    internal sealed class Symbol
    {
        internal static System.RuntimeTypeHandle ExtractActivator()
        {
            return typeof(global::SyroNor.DirectoryMonitor.Common.UI.ProxyForm).TypeHandle;
        }
    }
#endif
    internal sealed class TemplateLayout
    {
        internal static System.Func<FileSystemMonitor, bool> idDisposed;
    }
    internal sealed class TextFileCollection
    {
        internal static Type[] idDisposed;
    }
    internal sealed class ToolbarProvider
    {
        internal static System.Reflection.MethodInfo ExtractActivator(object idDisposed)
        {
            // Throws InvalidCastException for a non-MethodInfo, so a ConstructorInfo passed here
            // fails even though the MethodBase helper accepts it.
            return (System.Reflection.MethodInfo)idDisposed;
        }
    }
    internal sealed class VectorSerializer
    {
        internal static Type ExtractActivator(object idDisposed)
        {
            return (idDisposed as Type);
        }
    }
    internal sealed class ViewEditor
    {
        internal static System.RuntimeTypeHandle ExtractActivator()
        {
            return typeof(System.Reflection.Emit.OpCodes).TypeHandle;
        }
    }
    internal sealed class ViewManager
    {
        internal static System.Action<Char> idDisposed;
    }
    internal sealed class XmlFileContext
    {
        internal static System.Action idDisposed;
    }
    internal sealed class XmlFileScope
    {
        internal static System.RuntimeTypeHandle ExtractActivator()
        {
            return typeof(global::SyroNor.DirectoryMonitor.Common.Communication.IMonitoringControlService).TypeHandle;
        }
    }
    internal sealed class XmlFileService
    {
        internal static System.ServiceModel.ServiceHost idDisposed;
    }
}
