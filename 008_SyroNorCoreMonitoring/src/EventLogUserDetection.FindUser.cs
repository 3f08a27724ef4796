/*
 * Works out which account or device and which process caused a file event by searching a shared
 * list of captured event log records, pass after pass, until a match is found, cancellation is
 * requested or an attempt counter reaches its limit. Each pass holds eventsSemaphore while it
 * reads events and lastEventsByPath. It first tries the best record accepted by a DetectionContext
 * built from the path and time, then records matching the path's directory or its parent folders.
 * Between passes it waits or sleeps, and it may restart the watcher and re-read the log once if no
 * new records have arrived.
 */
namespace SyroNor.Core.Monitoring
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using System.Text;
  using System.Threading;
  using App.Holders;
  using SyroNor.Core.Logging;
  using SyroNor.Core.Plugin;

  using Alphaleonis.Win32.Filesystem;

  /// <summary>
  /// Provides mechanisms for detecting user interaction using the windows
  /// event log.
  /// </summary>
  public sealed partial class EventLogUserDetection : IDisposable
  {
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complex things will be complex...")]
    internal UserInformation FindUserInformation(string filePath, DateTime eventTime)
    {
      var context = new DetectionContext();
      context.UserName = filePath;
      context.EventTime = eventTime;
      // The counter's start, step and limit, and every threshold below, are read from
      // IntConstants, so changing how the loop behaves means changing those entries.
      int attempt = IntConstants.Get(2008);
      if (IsWatcherEnabled(eventWatcher))
      {
        Log.Debug("Event log watcher active for {0} ({1})", logPath, sourceName);
      }

      // This count is taken once on entry, so the restart check can tell whether any record has
      // arrived during the whole search.
      int initialCount = events.Count;
      while (attempt < IntConstants.Get(2176))
      {
        // Cancellation is checked once per pass, before any waiting, and returns null just like a
        // failed search.
        if (cancellationToken.IsCancellationRequested)
        {
          return null;
        }

        // While the watcher is not running, pause before reading so the list can fill; the wait
        // handle can end the pause early if signalled, while the fallback sleep always runs its
        // full time.
        if (!isRunning)
        {
          if (waitHandle != null)
          {
            waitHandle.WaitOne(IntConstants.Get(2024));
          }
          else
          {
            Thread.Sleep(IntConstants.Get(2028));
          }
        }

        // The semaphore guards events and lastEventsByPath; the finally block releases it even
        // when a return inside the try exits early.
        if (eventsSemaphore != null)
        {
          eventsSemaphore.Wait();
        }

        try
        {
          // Among the relevant records, the one with the smallest GetDistance wins; OrderBy is
          // stable, so ties keep list order.
          EventRecord candidate = events
            .Where(context.IsRelevant)
            .OrderBy(context.GetDistance)
            .FirstOrDefault();

          if (candidate != null)
          {
            TimeSpan extraTime = eventTime - candidate.Time;
            // A candidate close enough before eventTime is accepted at once; one later than
            // eventTime gives a negative difference and so passes whenever the threshold is not
            // negative.
            if (extraTime.TotalSeconds < IntConstants.GetDouble(2032))
            {
              KeyValuePair<string, string> accountOrDeviceToProcess = CalculateAccountOrDevice(candidate.AccountOrDevice);
              return new UserInformation(accountOrDeviceToProcess.Key, accountOrDeviceToProcess.Value, null, candidate.ProcessName);
            }

            EventRecord previous;
            // Otherwise the candidate is judged against the record remembered for this same path
            // on an earlier pass or call.
            if (lastEventsByPath.TryGetValue(filePath, out previous))
            {
              TimeSpan extraTimeFromLog = candidate.Time - previous.Time;
              // When the two records are close together and enough passes have run, the earlier
              // record's account is returned instead of the candidate's.
              if (extraTimeFromLog.TotalSeconds < IntConstants.GetDouble(2040) && attempt >= IntConstants.Get(2048))
              {
                Log.Info(
                  "Last recorded needed to wait after logon ({0}) = {1} at {2}",
                  filePath,
                  (eventTime - previous.Time).TotalSeconds,
                  eventTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                KeyValuePair<string, string> accountOrDeviceToProcess = CalculateAccountOrDevice(previous.AccountOrDevice);
                return new UserInformation(accountOrDeviceToProcess.Key, accountOrDeviceToProcess.Value, null, previous.ProcessName);
              }

              // A strictly newer record with a different Id counts as a fresh access, so it is
              // returned.
              if (candidate.Time > previous.Time)
              {
                if (candidate.Id != previous.Id)
                {
                  KeyValuePair<string, string> accountOrDeviceToProcess = CalculateAccountOrDevice(candidate.AccountOrDevice);
                  return new UserInformation(accountOrDeviceToProcess.Key, accountOrDeviceToProcess.Value, null, candidate.ProcessName);
                }
              }

              // Remember the candidate so the next pass compares against it.
              lastEventsByPath[filePath] = candidate;
            }
            else
            {
              Log.Trace(
                "Need to wait before writing new file records for {0} extraTime({1}) at {2}",
                filePath,
                (eventTime - candidate.Time).TotalSeconds,
                eventTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
              // A path seen for the first time is only recorded, never returned, so at least one
              // more pass is needed.
              lastEventsByPath[filePath] = candidate;
            }
          }
          else if (events.Count > IntConstants.Get(2084))
          {
            var search = new SearchState();
            search.Context = context;
            // GetDirectoryName returns null for a root path, and then the full path is used
            // instead.
            search.SearchName = Path.GetDirectoryName(filePath) ?? filePath;

            // ToList takes a snapshot of the matching pairs before the inner queries run; each
            // pair returns its youngest matching record by GetAge.
            foreach (KeyValuePair<string, MonitoringEventTypes> pair in pathEventTypes.Where(search.IsMatchingPair).ToList())
            {
              var scope = new PairScope();
              scope.Search = search;
              scope.Pair = pair;
              candidate = events
                .Where(scope.IsMatch)
                .OrderBy(context.GetAge)
                .FirstOrDefault();
              if (candidate != null)
              {
                KeyValuePair<string, string> accountOrDeviceToProcess = CalculateAccountOrDevice(candidate.AccountOrDevice);
                return new UserInformation(accountOrDeviceToProcess.Key, accountOrDeviceToProcess.Value, null, candidate.ProcessName);
              }
            }

            // Walk up the tree one segment at a time, e.g. a\b\c, then a\b, then a; the loop ends
            // when the name becomes empty or null.
            search.CurrentName = search.SearchName;
            while (!string.IsNullOrEmpty(search.CurrentName))
            {
              candidate = events
                .Where(search.IsMatchingName)
                .OrderBy(context.GetDistance)
                .FirstOrDefault();
              if (candidate != null)
              {
                KeyValuePair<string, string> accountOrDeviceToProcess = CalculateAccountOrDevice(candidate.AccountOrDevice);
                return new UserInformation(accountOrDeviceToProcess.Key, accountOrDeviceToProcess.Value, null, candidate.ProcessName);
              }

              search.CurrentName = Path.GetDirectoryName(search.CurrentName);
            }
          }
        }
        finally
        {
          if (eventsSemaphore != null)
          {
            eventsSemaphore.Release();
          }
        }

        attempt += IntConstants.Get(2088);
        // A restart is considered only on the pass where the counter equals one set value and the
        // record count has not changed since entry.
        if (attempt == IntConstants.Get(2092) && initialCount == events.Count)
        {
          // restartLock stops callers from restarting at the same time, and lastRestartTime is set
          // before the restart, which limits how often it can happen.
          lock (restartLock)
          {
            if (lastRestartTime < DateTime.Now.AddSeconds(IntConstants.GetDouble(2100)))
            {
              Log.Info("Restarting event log watcher for {0} ({1})", logPath, sourceName);
              lastRestartTime = DateTime.Now;
              RestartWatcher(IntConstants.Get(2120) != 0, IntConstants.Get(2124) != 0, IntConstants.Get(2128) != 0);
              if (IsWatcherEnabled(eventWatcher))
              {
                Log.Debug("Event log watcher active for {0} ({1})", logPath, sourceName);
              }

              lock (syncRoot)
              {
                // After a restart, records are read again from a time offset from
                // lastDetectionTime, under syncRoot.
                ReadEventsSince(lastDetectionTime.AddSeconds(IntConstants.GetDouble(2148)));
              }
            }
          }
        }

        lock (syncRoot)
        {
          // The wait handle is used only while the remaining gap to a set value is above a
          // threshold; otherwise the pass ends with a fixed sleep.
          if (waitHandle != null && IntConstants.Get(2160) - attempt > IntConstants.Get(2164))
          {
            waitHandle.WaitOne(IntConstants.Get(2168));
            continue;
          }

          Thread.Sleep(IntConstants.Get(2172));
        }
      }

      // This is reached only when the counter has run out; cancellation returns earlier.
      Log.Info("Could not establish user after max query limit for {0}", filePath);

      // The dump holds the semaphore while it lists every record and every entry stored for each
      // path.
      if (Log.Level == LogLevel.Debug)
      {
        if (eventsSemaphore != null)
        {
          eventsSemaphore.Wait();
        }

        StringBuilder sb = new StringBuilder();
        sb.Append("Event Log Records\n");
        sb.Append("==================\n\n");
        sb.Append("\n");
        sb.Append("Most recent (up to) 10\n");
        if (events.Count > IntConstants.Get(2188))
        {
          foreach (EventRecord item in events)
          {
            sb.Append(item.ToString());
          }
        }
        else
        {
          sb.Append("No recordings found.\n ");
        }

        sb.Append("\nAccess Records\n");
        sb.Append("Most recent (up to) 10\n");
        if (lastEventsByPath.Count > IntConstants.Get(2192))
        {
          foreach (KeyValuePair<string, EventRecord> item in lastEventsByPath)
          {
            sb.Append(item.Value.ToString());
          }
        }
        else
        {
          sb.Append("No recordings found.\n ");
        }

        Log.Debug(sb.ToString());
        if (eventsSemaphore != null)
        {
          eventsSemaphore.Release();
        }
      }

      // Null means no user could be found, the same result as cancellation.
      return null;
    }
  }
}
