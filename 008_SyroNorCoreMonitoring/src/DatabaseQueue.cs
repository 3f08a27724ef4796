/*
 * Rewrites a path string using the drive record found for its root in a WMI query made through
 * System.Management. ExtractActivator is the entry point. It returns its input unchanged in three
 * cases: when the input has the doubled-separator prefix, when it passes the SelectionDictionary
 * and CommandProvider tests, or when the resolved drive path matches it. Otherwise it builds the
 * result from the input, the root given by TestProcess and the drive path given by DetachIcon.
 * DetachIcon calls TestProcess too, so on that route TestProcess runs twice. Query and path errors
 * go to logging helpers with the input as the only argument, and each method then falls back to a
 * value it already holds.
 */
namespace SyroNor.Core.Monitoring
{
    using System;
    using System.IO;
    using System.Management;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    internal static class DatabaseQueue
    {
        private const int idDisposed = 4;
        public static string ExtractActivator(string e)
        {
            var path = e;
            string drivePath;
            var separator = Path.DirectorySeparatorChar;
            var separatorText = ContextService.ExtractActivator(ref separator);
            var nextSeparator = Path.DirectorySeparatorChar;
            // The prefix tested here is built by PaneService from the separator text taken twice.
            // DetachIcon and TestProcess start with the same test, so inputs carrying this prefix
            // return before any WMI work.
            if (LineHelper.ExtractActivator(path, PaneService.ExtractActivator(separatorText, ContextService.ExtractActivator(ref nextSeparator)), (StringComparison)FunctionManager.ExtractActivator(2832)))
            {
                return e;
            }
            // This second pass-through applies only when SelectionDictionary rejects e. The
            // CommandProvider result is then compared against a table threshold, and a result at
            // or above it returns e.
            if (!SelectionDictionary.ExtractActivator(e))
            {
                if (CommandProvider.ExtractActivator(e, ConfigAttribute.ExtractActivator()) >= FunctionManager.ExtractActivator(2836))
                {
                    return e;
                }
            }
            // DetachIcon may run a WMI query, so this is the costly step. It falls back to the
            // root plus a separator when no matching drive record is found or the query fails.
            drivePath = DetachIcon(e);
            // If the drive path equals e under the table-chosen comparison, no rewrite is needed.
            if (LineHelper.ExtractActivator(e, drivePath, (StringComparison)FunctionManager.ExtractActivator(2840)))
            {
                return e;
            }
            // TestProcess is evaluated again here for the root. StreamSite then combines e, that
            // root and the drive path into the result.
            return StreamSite.ExtractActivator(e, TestProcess(e), drivePath);
        }
        /// <summary>
        /// Returns the drive path for e's root. The default is the root followed by a separator. It
        /// is replaced by a property of the first matching WMI object when a second property of
        /// that object passes the table check.
        /// </summary>
        private static string DetachIcon(string e)
        {
            string drivePath;
            ManagementObjectSearcher searcher;
            List<ManagementObject> drives;
            ManagementObject drive;
            
            var path = e;
            var separator = Path.DirectorySeparatorChar;
            var separatorText = ContextService.ExtractActivator(ref separator);
            var nextSeparator = Path.DirectorySeparatorChar;
            if (LineHelper.ExtractActivator(path, PaneService.ExtractActivator(separatorText, ContextService.ExtractActivator(ref nextSeparator)), (StringComparison)FunctionManager.ExtractActivator(2844)))
            {
                // Prefixed paths skip the query and get OptionsStream's value of e directly.
                return OptionsStream.ExtractActivator(e);
            }
            var rootDirectory = TestProcess(e);
            // This default is kept when the query finds nothing or throws.
            drivePath = DiskType.ExtractActivator(rootDirectory, (object)Path.DirectorySeparatorChar);
            
                 try
                 {
                     // Both query arguments are strings read from NetworkSettings' table.
                     searcher = VectorHelper.ExtractActivator(NetworkSettings.ExtractActivator(13386), NetworkSettings.ExtractActivator(13407));
                     
                         try
                         {
                             // The results are copied into a list so they can be searched and
                             // afterwards walked again for QueueInfo.
                             drives = ((IEnumerable)OutlineCollection.ExtractActivator(searcher)).Cast<ManagementObject>().ToList();
                             // Picks the first object whose property text, as produced by
                             // BitmapToken, matches the root under ServerDesigner. No match gives
                             // null and leaves the default in place.
                             drive = drives.FirstOrDefault(item => ServerDesigner.ExtractActivator(rootDirectory, BitmapToken.ExtractActivator(ActivatorSite.ExtractActivator(item, NetworkSettings.ExtractActivator(20268)), ServerResolver.ExtractActivator()), (StringComparison)FunctionManager.ExtractActivator(4084)));
                             if (drive != null)
                             {
                                 // Only when a second property passes the ViewService comparison
                                 // does a third property replace the default path.
                                 if (ViewService.ExtractActivator(ActivatorSite.ExtractActivator(drive, NetworkSettings.ExtractActivator(13534)), ServerResolver.ExtractActivator()) == FunctionManager.ExtractActivator(2848))
                                 {
                                     drivePath = BitmapToken.ExtractActivator(ActivatorSite.ExtractActivator(drive, NetworkSettings.ExtractActivator(13553)), ServerResolver.ExtractActivator());
                                 }
                             }
                             // Every object from the query, matched or not, goes through QueueInfo
                             // before the searcher is handed to ViewFactory.
                             BuilderCollection.ExtractActivator(drives, item => QueueInfo.ExtractActivator(item));
                         }
                         finally
                         {
                             // searcher is assigned before this inner try is entered, so the check
                             // only guards a null return from VectorHelper.
                             if (searcher != null)
                             {
                                 ViewFactory.ExtractActivator(searcher);
                             }
                         }
                 }
                 
                     catch (ManagementException ex)
                     {
                         // All five handlers log with the same message key and an argument array
                         // holding e, then fall through to return drivePath. drivePath was
                         // assigned before the try, so a failure at any point still returns the
                         // root-plus-separator default.
                         string messageKey = NetworkSettings.ExtractActivator(13578);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2852));
                         arguments[FunctionManager.ExtractActivator(2856)] = e;
                         ResourceTable.ExtractActivator(ex, messageKey, arguments);
                     }
                     
                     catch (COMException ex)
                     {
                         string messageKey = NetworkSettings.ExtractActivator(13578);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2860));
                         arguments[FunctionManager.ExtractActivator(2864)] = e;
                         ResourceTable.ExtractActivator(ex, messageKey, arguments);
                     }
                     
                     catch (FileNotFoundException ex)
                     {
                         string messageKey = NetworkSettings.ExtractActivator(13578);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2868));
                         arguments[FunctionManager.ExtractActivator(2872)] = e;
                         ResourceTable.ExtractActivator(ex, messageKey, arguments);
                     }
                     
                     catch (UnauthorizedAccessException ex)
                     {
                         string messageKey = NetworkSettings.ExtractActivator(13578);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2876));
                         arguments[FunctionManager.ExtractActivator(2880)] = e;
                         ResourceTable.ExtractActivator(ex, messageKey, arguments);
                     }
                     
                     catch (OutOfMemoryException ex)
                     {
                         string messageKey = NetworkSettings.ExtractActivator(13578);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2884));
                         arguments[FunctionManager.ExtractActivator(2888)] = e;
                         ResourceTable.ExtractActivator(ex, messageKey, arguments);
                     }
            return drivePath;
        }
        /// <summary>
        /// Returns the root for e: OptionsStream's value with the separator text passed through
        /// StreamSite. It returns e itself when either call throws an argument or over-length path
        /// error.
        /// </summary>
        private static string TestProcess(string e)
        {
            var path = e;
            string directory;
            var separator = Path.DirectorySeparatorChar;
            var separatorText = ContextService.ExtractActivator(ref separator);
            var nextSeparator = Path.DirectorySeparatorChar;
            if (LineHelper.ExtractActivator(path, PaneService.ExtractActivator(separatorText, ContextService.ExtractActivator(ref nextSeparator)), (StringComparison)FunctionManager.ExtractActivator(2892)))
            {
                // Unlike its callers, this method throws on the doubled-separator prefix.
                // ExtractActivator and DetachIcon test for the same prefix first, though with
                // comparison modes read from different table offsets.
                throw SelectionService.ExtractActivator(NetworkSettings.ExtractActivator(13768));
            }
            
                 try
                 {
                     string parentDirectory = OptionsStream.ExtractActivator(e);
                     var trimmedSeparator = Path.DirectorySeparatorChar;
                     // StreamSite is given the separator text and an empty string, the same
                     // three-string shape used at the end of ExtractActivator.
                     directory = StreamSite.ExtractActivator(parentDirectory, ContextService.ExtractActivator(ref trimmedSeparator), string.Empty);
                 }
                 
                     catch (ArgumentException ex)
                     {
                         // PathTooLongException derives from IOException, not ArgumentException,
                         // so it reaches its own handler below. Both handlers record the failure
                         // and return e unchanged.
                         string messageKey = NetworkSettings.ExtractActivator(13847);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2896));
                         arguments[FunctionManager.ExtractActivator(2900)] = e;
                         ResourceTable.ExtractActivator(ex, messageKey, arguments);
                         return e;
                     }
                     
                     catch (PathTooLongException ex)
                     {
                         string messageKey = NetworkSettings.ExtractActivator(13847);
                         object[] arguments = ServerTable.ExtractActivator(FunctionManager.ExtractActivator(2904));
                         arguments[FunctionManager.ExtractActivator(2908)] = e;
                         // This handler logs through PcitureSet instead of ResourceTable.
                         PcitureSet.ExtractActivator(ex, messageKey, arguments);
                         return e;
                     }
            return directory;
        }
    }
}
