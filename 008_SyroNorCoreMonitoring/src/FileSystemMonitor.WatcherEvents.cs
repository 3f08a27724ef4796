#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Xml.Serialization;
using App.Holders;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Utility.Extensions;
using RenamedEventArgs = App.Holders.RenamedEventArgs;

namespace SyroNor.Core.Monitoring
{
   /// <summary>
   /// Represents a class used to monitor a file system.
   /// </summary>
   public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
   {
      /// <summary>
      /// Called when [file system watcher error].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ErrorEventArgs"/> instance containing the event data.</param>
      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Under no circumstances should a buffer increase failure cause the monitoring to stop.")]
      private void OnBufferError(object sender, ErrorEventArgs e)
      {
         if (e.GetException() != null
            && e.GetException() is InternalBufferOverflowException)
         {
            var fileSystemWatcher = sender as DirectoryWatcher;
            if (fileSystemWatcher != null)
            {
               // Doubling twice per step: a 1024-byte buffer becomes 4096 after the first
               // overflow, and the next overflow at 4096 (not below 1280) stops monitoring.
               if (fileSystemWatcher.InternalBufferSize < 1280)
               {
                  try
                  {
                     Log.Info("The file system monitor's internal buffer increased from {0} bytes to {1} bytes.",
                        fileSystemWatcher.InternalBufferSize, fileSystemWatcher.InternalBufferSize * 4);
                     fileSystemWatcher.InternalBufferSize *= 4;
                  }
                  catch (Exception exception)
                  {
                     HandleError(exception, "The monitoring buffer size could not be increased.");
                  }
               }
               else
               {
                  // Once the buffer is at least 1280 bytes, a further overflow stops the monitor
                  // instead of growing the buffer again.
                  StopMonitoring(true);
               }
            }
         }
         else
         {
            // Non-overflow errors are logged only the first time, unless bufferEnabled is already
            // set. After this block bufferEnabled is true, so every later error is logged.
            if (bufferEnabled ||
               !errorLogged)
            {
               Log.Error(e.GetException(), "A monitoring error occurred.", PathToMonitor);

               errorLogged = true;
            }
            
            bufferEnabled = true;
            isSuspended = false;

            // Stop runs only while the watched path still exists as a folder or a file.
            if (Directory.Exists(PathToMonitor) ||
               File.Exists(PathToMonitor))
            {
               StopMonitoring(true);
            }
         }
      }

      /// <summary>
      /// Called when [timer elapsed].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ElapsedEventArgs" /> instance containing the event data.</param>
      private void OnPollTick(object sender, ElapsedEventArgs e)
      {
         // The inactivity event carries the watched folder as its path; the next real event starts
         // the timer again (UpdateLastEventTime).
         eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Inactivity, true, PathToMonitor, string.Empty));
      }

      /// <summary>
      /// Called when [file system watcher changed].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="FileSystemEventArgs" /> instance containing the event data.</param>
      private void OnFileChanged(object sender, FileSystemEventArgs e)
      {
         // The second argument is true only when the handler is called with a null sender.
         eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Changed, sender == null, e.FullPath, string.Empty));
      }

      /// <summary>
      /// Called when [file system watcher created].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="FileSystemEventArgs" /> instance containing the event data.</param>
      private void OnFileCreated(object sender, FileSystemEventArgs e)
      {
         eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Created, sender == null, e.FullPath, string.Empty));
      }

      /// <summary>
      /// Called when [file system watcher deleted].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="FileSystemEventArgs" /> instance containing the event data.</param>
      private void OnFileDeleted(object sender, FileSystemEventArgs e)
      {
         eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Deleted, sender == null, e.FullPath, string.Empty));
      }

      /// <summary>
      /// Called when [file system watcher renamed].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="RenamedEventArgs" /> instance containing the event data.</param>
      private void OnFileRenamed(object sender, RenamedEventArgs e)
      {
         eventQueue.Enqueue(new FileChangeEvent(DateTime.Now, MonitoringEventTypes.Renamed, sender == null, e.FullPath, string.Empty, e.OldFullPath));
      }

      /// <summary>
      /// Called when [file system watcher error].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="FileSystemEventArgs" /> instance containing the event data.</param>
      private void OnFileError(object sender, FileSystemEventArgs e)
      {
         eventQueue.Enqueue(new FileChangeEvent(MonitoringEventTypes.Error, sender == null, e.FullPath, string.Empty));
      }

      /// <summary>
      /// Handles the specified folder path.
      /// </summary>
      /// <param name="folderPath">The folder path.</param>
      /// <param name="lastWriteTime">The last write time.</param>
      private void ScanDirectory(string folderPath, DateTime lastWriteTime)
      {
         // Each pass clears retry. Only the path-length or corrupted-entry IOException branch sets
         // it again, and that branch retries only once.
         bool retry = true;
         bool retried = false;
         while (retry)
         {
            retry = false;

            try
            {
               if (Directory.Exists(folderPath) || File.Exists(folderPath))
               {
                  var childFileSystemEntries = Directory.EnumerateFileSystemEntries(folderPath);
                  using (IEnumerator<string> enumerator = childFileSystemEntries.GetEnumerator())
                  {
                     while (enumerator.MoveNext())
                     {
                        string childPath = enumerator.Current;
                        // Cancellation is checked per entry, so entries already enqueued stay
                        // queued when the scan is cancelled.
                        if (cancellationToken.IsCancellationRequested)
                        {
                           break;
                        }

                        const string Format = "Default monitoring event created for '{1}' because its parent '{0}' was created/modified.";
                        object[] args = new object[2];
                        args[0] = lastWriteTime;
                        args[1] = childPath ?? string.Empty;
                        Log.Debug(Format, args);
                        // Every child gets the parent's lastWriteTime, not its own, and is always
                        // reported as Created.
                        eventQueue.Enqueue(new FileChangeEvent(lastWriteTime, MonitoringEventTypes.Created, true, childPath, string.Empty));
                     }                     
                  }
               }
            }
            catch (UnauthorizedAccessException exception)
            {
               HandleError(exception, "Some of the child paths could not be accessed.");
            }
            catch (IOException exception)
            {
               // The check matches on the start of the full exception message text,
               // case-insensitively, not on the exception type.
               if (exception.FullMessage().StartsWith("Path exceeds windows maximum length allowed of 260", StringComparison.OrdinalIgnoreCase)
                 || exception.FullMessage().StartsWith("The file or directory is corrupted or unreadable", StringComparison.OrdinalIgnoreCase))
               {
                  HandleError(exception, "Some of the child paths exceeded the windows maximum path length.");
                  retry = !retried;
                  retried = true;
                  // The whole enumeration restarts after a 15-second wait, so children seen on the
                  // failed pass are enqueued again.
                  if (retry)
                  {
                     Thread.Sleep(15000);
                  }
               }
               else
               {
                  HandleError(exception, "Some of the child paths could not be accessed.");
               }
            }
         }


         // Recursion into subfolders happens only for XML monitors. Child folders were already
         // enqueued as entries in the loop above.
         if (GetIsXmlMonitor(this)
            && !cancellationToken.IsCancellationRequested)
         {
            if (Directory.Exists(folderPath) ||
               File.Exists(folderPath))
            {
               try
               {
                  // Any exception caught below abandons the remaining sibling folders of this
                  // folder. Errors inside the nested ScanDirectory calls are handled by those
                  // calls.
                  string[] childFolderPaths = Directory.GetDirectories(folderPath);

                  for (int index = 0; index < childFolderPaths.Length; index += 1)
                  {
                     string childFolderPath = childFolderPaths[index];
                     if (cancellationToken.IsCancellationRequested)
                     {
                        break;
                     }

                     // Folders are recorded with the scanner only when bufferEnabled is set, this
                     // is an XML include monitor and a scanner exists.
                     if (bufferEnabled)
                     {
                        if (GetIsXmlIncludeMonitor(this) && fileScanner != null)
                        {
                           try
                           {
                              fileScanner.RecordFile(new Alphaleonis.Win32.Filesystem.FileInfo(childFolderPath), true);
                           }
                           catch (PathTooLongException exception)
                           {
                              Log.Error(exception, "The xml monitor cannot process some of the child directories within '{0}' because of its Windows maximum path length limitation.", folderPath);
                           }
                        }
                     }

                     // Recursion depth equals the depth of the folder tree below folderPath.
                     ScanDirectory(childFolderPath, lastWriteTime);
                  }
               }
               catch (DirectoryNotFoundException exception)
               {
                  HandleError(exception, "Some of the child paths within folder path '{0}' could not be accessed.", folderPath);
               }
               catch (UnauthorizedAccessException exception)
               {
                  HandleError(exception, "Some of the child paths within folder path '{0}' could not be accessed.", folderPath);
               }
               catch (IOException exception)
               {
                  HandleError(exception, "Some of the child paths within folder path '{0}' could not be accessed.", folderPath);
               }               
            }
         }
      }

      /// <summary>
      /// Performs the specified action against plugins.
      /// </summary>
      /// <typeparam name="P">The type of plugin.</typeparam>
      /// <param name="plugins">The plugins.</param>
      /// <param name="action">The action.</param>
      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "If any error occurs during processing inside a plugin the host should report it and it simply gets ignored to avoid breaking the loop.")]
      private void InvokePluginsInParallel<P>(IEnumerable<P> plugins, Action<P> action)
         where P : IPlugin
      {
         // A null plugin sequence is a no-op.
         if (plugins != null)
         {
            // Plugins run concurrently in no fixed order, so the action must not depend on another
            // plugin having run first. A throwing plugin is logged and raises PluginError; it does
            // not stop the others.
            var state = new PluginInvocationState<P>();
            state.Monitor = this;
            state.Handler = action;
            Parallel.ForEach(plugins, state.InvokeHandler);
         }
      }

      /// <summary>
      /// Processes the specified event.
      /// </summary>
      /// <param name="e">The <see cref="MonitoringEventArgs"/> instance containing the event data.</param>
      private void RaiseMonitoringEvent(MonitoringEventArgs e)
      {
         // A null event is rejected before it is recorded or passed to subscribers.
         if (e == null)
         {
            throw new ArgumentException("MonitoringEventArgs is the base class of all MonitoringEvent classes.  It should not be used directly. Use a derived class instead.");
         }

         // The event is recorded before the subscribers run, so it stays in ProcessedEvents even
         // if a handler throws.
         ProcessedEvents.Add(e);

         // Every plugin imported for this monitor gets the event.
         var forwarder = new MonitoringEventForwarder();
         forwarder.Monitor = this;
         forwarder.Args = e;
         forwarder.NotifyPlugins();

         bool isStateChangeRequested = false;
         if (MonitoringEventHandler != null)
         {
            MonitoringEventHandler(this, e);
            // A subscriber requests a state change by clearing IsRunning on the event.
            isStateChangeRequested = !e.IsRunning;
         }

         if (isStateChangeRequested)
         {
            if (!cancellationToken.IsCancellationRequested)
            {
               // The change runs on the thread pool so the raising thread is not blocked. The
               // token keeps the task from starting once cancellation is requested, and faults go
               // to the cached OnTaskFaulted continuation.
               Task.Factory.StartNew(() => Change(e.IsRunning), cancellationToken, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(DelegateCache.ContinuationHandler ?? (DelegateCache.ContinuationHandler = DelegateCache.Instance.OnTaskFaulted), TaskContinuationOptions.OnlyOnFaulted);
            }
         }
      }

      /// <summary>
      /// Timer post is enabled.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ElapsedEventArgs" /> instance containing the event data.</param>
      private void OnSnapshotTimerElapsed(object sender, ElapsedEventArgs e)
      {
         // This is the snapshot timer: while not suspended, a tick compares the folder with its
         // snapshot.
         Change(!isSuspended);
      }

      /// <summary>
      /// Called when [timer start].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ElapsedEventArgs" /> instance containing the event data.</param>
      private void OnFlushElapsed(object sender, ElapsedEventArgs e)
      {
         try
         {
            if (flushTimer != null)
            {
               // The timer is stopped while the queue is processed, so a slow pass cannot overlap
               // the next tick.
               flushTimer.Stop();
               ProcessEventQueue();
            }
         }
         finally
         {
            if (flushTimer != null)
            {
               // The timer is re-enabled even if processing throws, but only while the monitor is
               // running.
               flushTimer.Enabled = IsRunning;
            }
         }
        
      }

      /// <summary>
      /// Filters the specified path.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns></returns>
      private bool IsIgnoredPath(string path)
      {
         return Filter(path, true);
      }

      private sealed class PathMatchClosure
      {
         public string targetPattern;

         /// <summary>
         /// Ordinal case-insensitive comparison. A null targetPattern matches only a null
         /// NetName.
         /// </summary>
         internal bool MatchesPattern(NetApiNative.ShareInfo502 share)
         {
            return string.Equals(targetPattern, share.NetName, StringComparison.OrdinalIgnoreCase);
         }
      }

      [Serializable]
      internal sealed partial class DelegateCache
      {
         public static Func<KeyValuePair<MonitoringEventTypes, MonitoringEventArgs>, long> EventTicksSelector;
         public static Func<KeyValuePair<MonitoringEventTypes, MonitoringEventArgs>, long> EventSequenceSelector;
         public static Action<Task> TaskContinuation;
         public static Func<string, bool> ExcludePathOne;
         public static Func<string, bool> ExcludePathTwo;
         public static Func<string, bool> ExcludePathThree;
         public static Func<string, bool> ExcludePathFour;
         public static Func<string, bool> ExcludePathFive;
         public static Func<string, bool> ExcludePathSix;
         public static Action<Task> ContinuationHandler;
         public static readonly DelegateCache Instance = new DelegateCache();

         /// <summary>
         /// Sorting key: the event's timestamp in ticks. A pair with a null Value throws here.
         /// </summary>
         internal long GetEventTicks(KeyValuePair<MonitoringEventTypes, MonitoringEventArgs> pair)
         {
            DateTime timestamp = pair.Value.Timestamp;
            return timestamp.Ticks;
         }
      }
   }
}
