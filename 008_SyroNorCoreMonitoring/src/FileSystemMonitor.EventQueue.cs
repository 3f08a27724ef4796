/*
 * Drains the monitor's queue of file change events on one pass and turns each event that passes
 * its filters into a raised monitoring event. Each event is filtered by path, type and duplicates,
 * and a delete, create and change of the same path in quick succession is merged. Renames of
 * temporary files are queued again as changes, and the snapshot scanner is updated when snapshots
 * are on. The last raised arguments per event kind live in eventArgsByType and are shared across
 * calls, so duplicate detection spans passes. Raising runs on a thread-pool task, and each event
 * gets its own capture objects so tasks never see a later event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;
using System.Threading.Tasks;
using System.Threading;
using App.Holders;


namespace SyroNor.Core.Monitoring
{
    /// <summary>
    /// Monitors changes to the file system and raises events based on the configuration specified.
    /// </summary>
    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complex things will be complex...")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "None")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "None")]
        private void ProcessEventQueue()
        {
            // nextEvent is only a peek buffer; skippedEvent keeps a create taken off the queue
            // during delete merging so the next iteration can handle it.
            FileChangeEvent nextEvent = default(FileChangeEvent), skippedEvent = default(FileChangeEvent);
            bool hasPendingChanges = false, renameDetected = false, hasSkippedEvent = false;

            // Disposal is only checked on entry; a dispose during the loop does not stop the pass.
            if (this.IsDisposed)
            {
                return;
            }

            // Handle the event based on configuration
            while (!eventQueue.IsEmpty || hasSkippedEvent)
            {
                // A fresh capture is made on every iteration because the raise task and its
                // continuation read it after the loop has moved on; sharing one object would let
                // them see a later event.
                var eventCapture = new EventCapture();
                eventCapture.Owner = this;

                // A create held back after a delete is handled before the next queued event.
                // Dequeueing can fail if another consumer empties the queue first. The loop then
                // checks IsEmpty again.
                if (hasSkippedEvent)
                {
                    eventCapture.QueuedEvent = skippedEvent;
                    hasSkippedEvent = false;
                }
                else if (!eventQueue.TryDequeue(out eventCapture.QueuedEvent))
                {
                    continue;
                }

                var pathCapture = new PathCapture();
                pathCapture.Capture = eventCapture;
                // The last event time is updated before any filter runs, so events dropped below
                // still count as activity.
                UpdateLastEventTime(eventCapture.QueuedEvent);

                if (String.IsNullOrEmpty(eventCapture.QueuedEvent.OriginatingFullPath))
                {
                    continue;
                }

                // Mono's watcher reports a rename also as a create of the new name; DirectoryWatcher
                // raises the rename, so that create is dropped.
                if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Created && !eventCapture.QueuedEvent.IsSynthetic
                    && fileWatcher2 != null && fileWatcher2.IsRenameTarget(eventCapture.QueuedEvent.OriginatingFullPath))
                {
                    continue;
                }

                // When the monitor is not running, the include and event type filters are skipped
                // and every event with a path goes on.
                if (IsRunning)
                {
                    // Paths outside the include patterns, or inside an exclude pattern, are dropped.
                    if (!HandleInclude(eventCapture.QueuedEvent))
                    {
                        continue;
                    }

                    if (!EventTypes.HasFlag(eventCapture.QueuedEvent.EventType))
                    {
                        continue;
                    }
                }

                // A delete quickly followed by a create and a change of the same item is handled as a single change.
                if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Deleted)
                {
                    // Only the event at the head of the queue is examined, so a create with other
                    // events between it and the delete is not merged.
                    if (eventQueue.TryPeek(out nextEvent) && nextEvent.EventType == MonitoringEventTypes.Created)
                    {
                        // Example: a delete at 10.000 s and a create of the same path at 10.040 s
                        // differ by 40 ms, under 100 ms, so the create is taken off the queue.
                        if (String.Equals(eventCapture.QueuedEvent.OriginatingFullPath, nextEvent.OriginatingFullPath)
                            && nextEvent.EventTime - eventCapture.QueuedEvent.EventTime < TimeSpan.FromMilliseconds(100))
                        {
                            eventQueue.TryDequeue(out skippedEvent);

                            // The change is timed against the delete, not the create; a change at
                            // 10.090 s still merges, and it replaces the delete so the item is
                            // handled as one Changed event.
                            if (eventQueue.TryPeek(out nextEvent)
                                && nextEvent.EventType == MonitoringEventTypes.Changed
                                && String.Equals(eventCapture.QueuedEvent.OriginatingFullPath, nextEvent.OriginatingFullPath)
                                && nextEvent.EventTime - eventCapture.QueuedEvent.EventTime < TimeSpan.FromMilliseconds(100))
                            {
                                eventQueue.TryDequeue(out eventCapture.QueuedEvent);
                            }
                            else
                            {
                                // No matching change follows, so the create is held back and
                                // handled right after the delete, before the events queued
                                // behind it.
                                hasSkippedEvent = true;
                            }
                        }
                    }
                }

                // Renames of temporary files are also raised as a change of the target file.
                if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Renamed)
                {
                    // Only renames whose old name and extensions match these rules are raised
                    // again as a change. The prefix and extension values come from the resource
                    // table.
                    // The extension checks come first, so the hidden prefix strings (absent here) are
                    // only read for a monitored extension.
                    if ((monitoredExtensions.Contains(Path.GetExtension(eventCapture.QueuedEvent.OldFullPath), StringComparer.OrdinalIgnoreCase)
                            && monitoredExtensions.Contains(Path.GetExtension(eventCapture.QueuedEvent.OriginatingFullPath), StringComparer.OrdinalIgnoreCase)
                            && Path.GetFileName(eventCapture.QueuedEvent.OldFullPath).StartsWith(ResourceStringTable.GetResourceString(4056), StringComparison.OrdinalIgnoreCase))
                        || (monitoredExtensions.Contains(Path.GetExtension(eventCapture.QueuedEvent.OriginatingFullPath), StringComparer.OrdinalIgnoreCase)
                            && String.Equals(ResourceStringTable.GetResourceString(4064), Path.GetExtension(eventCapture.QueuedEvent.OldFullPath), StringComparison.OrdinalIgnoreCase)
                            && Path.GetFileName(eventCapture.QueuedEvent.OldFullPath).StartsWith(ResourceStringTable.GetResourceString(4061), StringComparison.OrdinalIgnoreCase)))
                    {
                        // The new change is added to the tail of the queue, so the loop condition
                        // keeps this pass running until it is handled; the rename itself is still
                        // processed below.
                        eventQueue.Enqueue(new FileChangeEvent(eventCapture.QueuedEvent.EventTime, MonitoringEventTypes.Changed, false, eventCapture.QueuedEvent.OriginatingFullPath, null, eventCapture.QueuedEvent.OldFullPath));
                    }
                }

                // Renames get past this check even when Renamed is not among the configured
                // EventTypes.
                if (EventTypes.HasFlag(eventCapture.QueuedEvent.EventType) || eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Renamed)
                {
                    pathCapture.EventTime = eventCapture.QueuedEvent.EventTime;
                    // Renames share the Changed slot, so a rename and a change of the same path
                    // within a second count as duplicates of each other.
                    MonitoringEventArgs lastEventArgs = eventArgsByType[eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Renamed ? MonitoringEventTypes.Changed : eventCapture.QueuedEvent.EventType];
                    TimeSpan timeSinceLastEvent = pathCapture.EventTime - lastEventArgs.EventTime;

                    // Skip events that repeat the last event of the same kind for the same item.
                    if (!(Math.Abs(timeSinceLastEvent.TotalMilliseconds) < 1000) || !String.Equals(lastEventArgs.FullPath, eventCapture.QueuedEvent.OriginatingFullPath))
                    {
                        // Changed events always pass; other kinds pass only when the current path
                        // differs from the old path.
                        if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Changed || !String.Equals(eventCapture.QueuedEvent.OriginatingFullPath, eventCapture.QueuedEvent.OldFullPath))
                        {
                            if (eventCapture.QueuedEvent.EventType != MonitoringEventTypes.Deleted)
                            {
                                // Once a non-directory event sets it, the flag stays true for the
                                // rest of the pass, so later directory events also reach the
                                // snapshot step.
                                hasPendingChanges = hasPendingChanges || !eventCapture.QueuedEvent.IsDirectory;

                                if (eventCapture.QueuedEvent.IsDirectory)
                                {
                                    try
                                    {
                                        if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Changed)
                                        {
                                            // For a directory the file system timestamp replaces
                                            // the queued time where it can be read.
                                            pathCapture.EventTime = Directory.GetLastWriteTime(eventCapture.QueuedEvent.OriginatingFullPath);
                                            DateTime now = DateTime.Now;
                                            // Example: with a flush interval of 5000 ms and now at
                                            // 12:00:10, the cutoff is 12:00:04; a last write at
                                            // 12:00:03 is older, so the queued event time is used
                                            // instead.
                                            if (now.AddMilliseconds(-flushTimer.Interval - 1000) > pathCapture.EventTime)
                                            {
                                                pathCapture.EventTime = eventCapture.QueuedEvent.EventTime;
                                            }
                                        }
                                        else if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Created)
                                        {
                                            pathCapture.EventTime = Directory.GetCreationTime(eventCapture.QueuedEvent.OriginatingFullPath);
                                        }
                                        else if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Renamed)
                                        {
                                            pathCapture.EventTime = Directory.GetLastAccessTime(eventCapture.QueuedEvent.OriginatingFullPath);
                                        }
                                    }
                                    catch (UnauthorizedAccessException) { }
                                    catch (IOException) { }
                                }
                            }

                            if (hasPendingChanges)
                            {
                                if (UseSnapshots && fileScanner != null)
                                {
                                    try
                                    {
                                        if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Renamed)
                                        {
                                            renameDetected = true;
                                            // For a rename the old path is recorded with true,
                                            // which is the same flag the next call passes for a
                                            // delete.
                                            fileScanner.RecordFile(new Alphaleonis.Win32.Filesystem.FileInfo(Path.GetFullPath(eventCapture.QueuedEvent.OldFullPath)), true);
                                        }

                                        // The second argument is true only when the event is a
                                        // delete.
                                        fileScanner.RecordFile(new Alphaleonis.Win32.Filesystem.FileInfo(Path.GetFullPath(eventCapture.QueuedEvent.OriginatingFullPath)), eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Deleted);
                                    }
                                    catch (System.IO.PathTooLongException ex)
                                    {
                                        // A path too long for Path.GetFullPath is logged and the
                                        // event is still raised below.
                                        Log.Error(ex, ResourceStringTable.GetResourceString(4073), new object[] { eventCapture.QueuedEvent.OriginatingFullPath });
                                    }
                                }
                            }

                            // Cancellation stops raising but not the loop, so the remaining queued
                            // events are still taken off and dropped.
                            CancellationToken token = cancellationToken;
                            if (!token.IsCancellationRequested)
                            {
                                var taskCapture = new TaskCapture();
                                taskCapture.State = pathCapture;

                                // The second argument is true only for deletes.
                                MonitoringEventArgs eventArgs = MonitoringEventArgs.Create(PathToMonitor, eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Deleted);
                                eventArgs.EventTime = taskCapture.State.EventTime;
                                eventArgs.FullPath = eventCapture.QueuedEvent.OriginatingFullPath;
                                taskCapture.Args = eventArgs;

                                // The stored arguments are replaced before the task starts, so the
                                // duplicate check on the next iteration sees this event even if
                                // raising has not run yet.
                                eventArgsByType[eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Renamed ? MonitoringEventTypes.Changed : eventCapture.QueuedEvent.EventType] = taskCapture.Args;

                                // CancellationToken.None means a raise that has been queued runs
                                // even if the monitor is cancelled afterwards; the continuation
                                // reports back through this event's own capture.
                                Task.Factory.StartNew(taskCapture.RaiseMonitoringEvent, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default)
                                    .ContinueWith(eventCapture.OnMonitoringEventRaised, TaskContinuationOptions.None);

                                // Only newly created files go on to the backup status step;
                                // directories and paths that CanFileBackup rejects are skipped.
                                if (eventCapture.QueuedEvent.EventType == MonitoringEventTypes.Created)
                                {
                                    try
                                    {
                                        if (CanFileBackup(eventCapture.QueuedEvent.OriginatingFullPath, false))
                                        {
                                            if (IsRunning && !eventCapture.QueuedEvent.IsDirectory)
                                            {
                                                token = cancellationToken;
                                                if (!token.IsCancellationRequested)
                                                {
                                                    Log.Info(ResourceStringTable.GetResourceString(4269), new object[] { eventCapture.QueuedEvent.OriginatingFullPath });
                                                    // The time passed is the event's raised time, which
                                                    // for a file is always the queued event time.
                                                    TryChangeStatus(eventCapture.QueuedEvent.OriginatingFullPath, taskCapture.State.EventTime);
                                                }
                                            }
                                        }
                                    }
                                    catch (DirectoryNotFoundException ex)
                                    {
                                        // The three failures are logged with the same message and
                                        // path, and the loop goes on to the next event.
                                        Log.Error(ex, ResourceStringTable.GetResourceString(4447), new object[] { eventCapture.QueuedEvent.OriginatingFullPath });
                                    }
                                    catch (UnauthorizedAccessException ex)
                                    {
                                        Log.Error(ex, ResourceStringTable.GetResourceString(4447), new object[] { eventCapture.QueuedEvent.OriginatingFullPath });
                                    }
                                    catch (IOException ex)
                                    {
                                        Log.Error(ex, ResourceStringTable.GetResourceString(4447), new object[] { eventCapture.QueuedEvent.OriginatingFullPath });
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
