/*
 * Sets up event-log-based user detection for a monitoring task. It normalizes the log path,
 * initializes or refreshes event counts, checks execution permission and parameters, and rebuilds
 * the event watcher's query when the tracked path has changed. It then makes the chosen event log
 * overwrite when full, connects to the management scope, optionally processes the log at once
 * under syncRoot, and starts a watcher. Fields such as logPath, currentUserPath, isInitialized and
 * failureCount carry state between calls.
 */
#region Using Directives
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using App.Holders;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using Path = Alphaleonis.Win32.Filesystem.Path;
#endregion

namespace SyroNor.Core.Monitoring
{
  public sealed partial class EventLogUserDetection : IDisposable
  {
    /// <summary>
    /// Returns false if a step fails, logging the cause when an exception is caught. Returns true
    /// only after the watcher setup has run and the background policy task has been queued.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
     Justification = "Complex things will be complex...")]
    internal bool LogUserDetection(Guid taskGuid, string toolName, string relativePath, string eventLogName
      , string maximumLogSize, string logRetentionDays
      , MonitoringEventTypes eventTypes, DateTime runDateTime, bool isAlways)
    {
      // Exactly one trailing separator is kept: "C:\Logs\\" trims to "C:\Logs" and becomes
      // "C:\Logs\", while null becomes a lone separator.
      logPath = (relativePath ?? string.Empty).TrimEnd(new[] { Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar;
      sourceName = eventLogName;

      if (string.IsNullOrWhiteSpace(logPath))
      {
        currentUserPath = Path.GetFullPath(logPath).TrimEnd(new[] { Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar;
      }
      else
      {
        currentUserPath = logPath;
      }

      // The first call copies the logs out and counts events. Later calls only refresh the counts.
      // A failed copy leaves isInitialized false, so the next call tries again.
      if (!isInitialized)
      {
        if (!CopyEventLogsToExternalDirectory(maximumLogSize, logRetentionDays))
        {
          return false;
        }

        GetNumberOfEvents();
        isInitialized = true;
      }
      else
      {
        GetNumberOfEvents(true, false, false);
      }

      // This is set before the permission and parameter checks, so a call they reject still
      // updates lastDetectionTime.
      lastDetectionTime = runDateTime;

      if (!ExecutionControlIdentifier.CanExecute())
      {
        return false;
      }

      if (!VerifyParameters(taskGuid.ToString(), toolName, eventTypes))
      {
        return false;
      }

      var logEventLogHomePath = string.Empty;

      // An empty or whitespace relativePath falls back to logPath resolved to a full path by
      // GetFullPath.
      if (string.IsNullOrWhiteSpace(relativePath))
      {
        logEventLogHomePath = Path.GetFullPath(logPath).TrimEnd(new[] { Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar;
      }
      else
      {
        logEventLogHomePath = relativePath;
      }

      // The comparison ignores case. On a mismatch, a warning is logged and the new path becomes
      // currentUserPath.
      if (!string.Equals(currentUserPath, logEventLogHomePath, StringComparison.OrdinalIgnoreCase))
      {
        Log.Instance.Warn(ResourceStringTable.GetResourceString(5825), currentUserPath, logEventLogHomePath);
        currentUserPath = logEventLogHomePath;

        if (eventWatcher != null)
        {
          // These defaults of 10 and 1 hold once failureCount reaches 3. For example, failureCount
          // 2 gives 2 and 0, and failureCount 3 gives 10 and 1.
          int pollingInterval = 10;
          short eventCode = 1;

          if (failureCount < 3)
          {
            pollingInterval = 2;
            eventCode = 0;
          }

          // A pending refresh recounts events with the flags (false, true, false) before both
          // paths go through the same replacements and trailing-backslash trim into the query.
          if (isRefreshPending)
          {
            GetNumberOfEvents(false, true, false);
          }

          // A null relativePath is treated as empty here.
          eventWatcher.Query.QueryString = string.Format(CultureInfo.InvariantCulture
            , ResourceStringTable.GetResourceString(5946)
            , pollingInterval
            , eventCode
            , (relativePath ?? string.Empty).Replace(ResourceStringTable.GetResourceString(6582), ResourceStringTable.GetResourceString(6585))
                          .Replace(ResourceStringTable.GetResourceString(932), ResourceStringTable.GetResourceString(6590))
                          .TrimEnd(new[] { '\\' })
            , currentUserPath.Replace(ResourceStringTable.GetResourceString(6582), ResourceStringTable.GetResourceString(6585))
                             .Replace(ResourceStringTable.GetResourceString(932), ResourceStringTable.GetResourceString(6590))
                             .TrimEnd(new[] { '\\' }));
        }
      }

      try
      {
        // A null or empty eventLogName falls back to a log name from the resource table. A log set
        // to DoNotOverwrite is switched to OverwriteAsNeeded with 0 retention days.
        using (var eventLog = new EventLog(ResourceStringTable.GetResourceString(6595)
          , string.IsNullOrEmpty(eventLogName) ? ResourceStringTable.GetResourceString(3120) : eventLogName))
        {
          if (eventLog.OverflowAction == OverflowAction.DoNotOverwrite)
          {
            eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            Log.Instance.Info(ResourceStringTable.GetResourceString(6612), eventLogName);
          }
        }

        if (!string.IsNullOrEmpty(eventLogName))
        {
          Log.Instance.Debug(ResourceStringTable.GetResourceString(6723), relativePath, eventLogName);
        }

        // ReSharper disable once RedundantArgumentDefaultValue
        if (!AttemptToConnectToManagementScope(managementScope, eventLogName, false))
        {
          return false;
        }

        // Immediate processing with runDateTime is serialized against other code that locks
        // syncRoot.
        if (isAlways)
        {
          lock (syncRoot)
          {
            InvokeApplicationProcessEventLogMethodImmediately(runDateTime);
          }
        }

        // A failed watcher setup does not fail the call; only a success is logged.
        if (EstablishManagementEventWatcherToMonitorPersistentEventLog(eventWatcher))
        {
          Log.Instance.Info(ResourceStringTable.GetResourceString(7027), relativePath, eventLogName);
        }
      }
      catch (COMException ex)
      {
        // Every handled exception type logs and returns false, and the finally block still runs.
        Log.Instance.Error(ex, ResourceStringTable.GetResourceString(7146));
        return false;
      }
      catch (ArgumentException ex)
      {
        Log.Instance.Error(ex, ResourceStringTable.GetResourceString(7269), eventLogName);
        return false;
      }
      catch (UnauthorizedAccessException ex)
      {
        Log.Instance.Error(ex, ResourceStringTable.GetResourceString(7396), eventLogName);
        return false;
      }
      catch (SecurityException ex)
      {
        Log.Instance.Error(ex, ResourceStringTable.GetResourceString(7396), eventLogName);
        return false;
      }
      catch (InvalidOperationException ex)
      {
        Log.Instance.Error(ex, ResourceStringTable.GetResourceString(7396), eventLogName);
        return false;
      }
      catch (System.IO.IOException ex)
      {
        Log.Instance.Error(ex, ResourceStringTable.GetResourceString(7489));
        return false;
      }
      finally
      {
        // This also runs when the method returns from inside the try block, such as after a failed
        // scope connection. The earlier returns before the try block skip it.
        pollTimer.Start();
      }

      // This runs only after a successful setup. It reapplies the overwrite policy in the
      // background on the sourceName log of this machine.
      Task.Factory.StartNew(() =>
                            sourceName, cancellationToken
                                                                                 , TaskCreationOptions.
                                                                                     AttachedToParent
                                                                                 , TaskScheduler.Current)
          .ContinueWith(t =>
                        {
                          // The first task only yields sourceName. This continuation opens that
                          // log on the local machine and sets OverwriteAsNeeded if the log uses
                          // any other policy.
                          var logName = t.Result;

                          using (var eventLog = new EventLog(logName))
                          {
                            if (eventLog.OverflowAction != OverflowAction.OverwriteAsNeeded)
                            {
                              eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                              Log.Instance.Info("Changed the overflow policy for the [{0}] event log to overwrite as needed.", logName);
                            }
                          }
                        }, TaskContinuationOptions.LongRunning);
      // isRunning is set only on the full success path, right after the background task is queued.
      isRunning = true;
      return true;
    }
  }
}
