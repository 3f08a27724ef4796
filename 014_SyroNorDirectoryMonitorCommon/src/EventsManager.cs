using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Timers;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Utility;
using SyroNor.Core.Monitoring;

namespace SyroNor.DirectoryMonitor.Common
{
	/// <summary>
	/// Manages a collection of <see cref="MonitoringEventArgs">monitoring events</see>, including a database to save and retrieve the events.
	/// </summary>
	public sealed class EventsManager : IDisposable
	{
		#region Constants ************************************************************************

		/// <summary>
		/// Gets the maximum events that should ever be stored in memory.
		/// </summary>
		/// <value>
		/// The maximum events.
		/// </value>
		public const int MaxEvents = 1000;

		#endregion

		#region Private Variables ****************************************************************

		private readonly PathHelper pathHelper;

		private readonly ConcurrentQueue<MonitoringEventArgs> saveEventQueue;
		private readonly ConcurrentDictionary<Int32, MonitoringEventArgs> uniqueEvents;
		private readonly ConcurrentDictionary<Int32, MonitoringEventArgs> monitoringEvents;

		private Timer trimExcessTimer;
		private Timer saveQueueTimer;

		/// <summary>
		/// These locks are static, so every EventsManager instance in the process serializes on the
		/// same database, timer and add locks.
		/// </summary>
		private static readonly object databaseLock = new object();
		private static readonly object timerLock = new object();
		private static readonly object addEventLock = new object();

		#endregion

		#region Constructors *********************************************************************

		/// <summary>Initializes a new instance of the <see cref="EventsManager"/> class.</summary>
		/// <param name="pathHelper">The path helper.</param>
		public EventsManager(PathHelper pathHelper)
		{
			this.saveEventQueue = new ConcurrentQueue<MonitoringEventArgs>();
			this.uniqueEvents = new ConcurrentDictionary<Int32, MonitoringEventArgs>();
			this.monitoringEvents = new ConcurrentDictionary<Int32, MonitoringEventArgs>();

			this.pathHelper = pathHelper;

			try
			{
				// 1. Initialize the trim excess timer, which will remove unneeded events from memory
				this.trimExcessTimer = new Timer();
				// This timer is created but not started here. It first starts in the finally block
				// of Save, so trimming on a schedule begins only after the first Save call.
				this.trimExcessTimer.AutoReset = true;
				this.trimExcessTimer.Interval = 5000;
				this.trimExcessTimer.Elapsed += this.TrimExcess_OnTimedEvent;

				// 2. Initialize the save queue timer, which will transfer events from memory to disk (in SQLite)
				this.saveQueueTimer = new Timer();
				this.saveQueueTimer.AutoReset = true;
				this.saveQueueTimer.Interval = 5000;
				this.saveQueueTimer.Elapsed += this.SaveQueueTimer_OnTimedEvent;
				// With AutoReset, Elapsed fires every 5 s on a thread-pool thread. Flushes may
				// overlap, which is why SaveEventQueueToDatabase locks.
				this.saveQueueTimer.Start();
			}
			catch (Exception)
			{
				// Cleanup after anything that may have failed
				if (this.saveQueueTimer != null)
				{
					this.saveQueueTimer.Dispose();
					this.saveQueueTimer = null;
				}

				if (this.trimExcessTimer != null)
				{
					this.trimExcessTimer.Dispose();
					this.trimExcessTimer = null;
				}

				throw;
			}
		}

		#endregion

		#region Public Properties ****************************************************************

		/// <summary>
		/// Gets a value indicating whether this instance has events in memory.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has events; otherwise, <c>false</c>.
		/// </value>
		public Boolean HasEvents
		{
			// Skip(0) makes LINQ enumerate the dictionary instead of using its collection members.
			// Under concurrent writes the answer is a moment-in-time result.
			get { return this.monitoringEvents.Skip(0).Any(); } // LINQ-ToObjects call to avoid enumeration exceptions during threaded evaluation
		}
	  
		/// <summary>
		/// Gets all events currently in memory.
		/// </summary>
		/// <returns>
		/// A list of <see cref="MonitoringEventArgs"/> that are currently loaded into memory.
		/// </returns>
		public IEnumerable<MonitoringEventArgs> Events
		{
			// The projection is lazy and reads the live dictionary each time it is enumerated, so
			// it reflects later adds, trims and clears.
			get { return this.monitoringEvents.Select(c => c.Value); }
		}

		#endregion

		#region Static Methods *******************************************************************

		/// <summary>Creates the database that is used to persist monitoring events on disk using SQLite</summary>
		/// <param name="path">The full path to save the database to.</param>
		public static void CreateEventsDatabase(String path)
		{
			// A null or empty path makes this method do nothing.
			if (!String.IsNullOrEmpty(path))
			{
				try
				{
					using (SQLiteConnection connection = new SQLiteConnection(String.Format(CultureInfo.InvariantCulture, @"Data Source={0}", path)))
					{
						// Create the file if it doesn't exist, otherwise it will be zero bytes
						if (!File.Exists(path))
						{
							// Creating the file before Open means the upgrade check below always
							// runs against an existing file.
							SQLiteConnection.CreateFile(path);
						}

						if (connection.State == ConnectionState.Closed)
						{
							connection.Open();
						}

						// This will return what action we need to take, as far as upgrading the database (if at all)
						Int32 upgradeAction = DatabaseUpgradeHelper.NoAction;

						using (SQLiteCommand cmd = new SQLiteCommand("PRAGMA table_info(MonitoringEvents);", connection))
						{
							// The PRAGMA gives one row per column of MonitoringEvents, and none when
							// the table does not exist yet (a new database).
							using (SQLiteDataReader reader = cmd.ExecuteReader())
							{
								while (reader.Read())
								{
									// Each column adds ColumnCountRecordsValid to NoAction, so a new
									// database stays at ColumnCountInvalidVersionInvalid and gets its tables.
									upgradeAction += DatabaseUpgradeHelper.ColumnCountRecordsValid;
								}
							}

							// The following two parts only make sense since we're tracking changes across a few versions.
							// 1. If the UserName column exists, that means we're running (at least) version 1.2, so we know what columns are in the table.
							// 2. The next check is whether the IpAddress field exists is specific to version 1.4. The previous check wasn't,
							//    since version 1.2 and 1.3 had the same column structure. Version 1.4 added a new column.
							if (upgradeAction == DatabaseUpgradeHelper.ColumnCountInvalidVersionValid)
							{
								Log.Info("Database upgrade detected. Adding new columns for v1.2/v1.3. Not currently used.");

								// First, modify the schema of the table
								cmd.CommandText = @"ALTER TABLE ""main"".""MonitoringEvents"" ADD COLUMN ""EventSource"" text;";
								Int32 alterTable = cmd.ExecuteNonQuery();
								cmd.CommandText = "PRAGMA table_info(MonitoringEvents);";
								Int32 readRecords = cmd.ExecuteNonQuery();

								// Then, since the column count was missing columns, try to load the records
								cmd.CommandText = "SELECT * FROM MonitoringEvents";
								cmd.ExecuteNonQuery();

								// Following a database upgrade, make sure we don't perform the update a second time
								cmd.CommandText = "UPDATE SchemaInformation SET SchemaVersion='v1.3'";
								cmd.ExecuteNonQuery();
							}
							else if (upgradeAction == DatabaseUpgradeHelper.ColumnCountInvalidVersionInvalid)
							{
								Log.Info("Database upgrade detected. Creating new tables for v1.4.");

								// First, create the new schema information table
								cmd.CommandText = @"CREATE TABLE ""main"".""SchemaInformation"" (""SchemaVersion"" text)";
								cmd.ExecuteNonQuery();

								cmd.CommandText = "PRAGMA table_info(MonitoringEvents);";
								cmd.ExecuteNonQuery();

								// Then create the actual monitoring events table
								cmd.CommandText = @"CREATE TABLE ""main"".""MonitoringEvents"" (""EventTime"" timestamp NOT NULL, ""DirectoryPath"" text NOT NULL, ""EventType"" integer NOT NULL, ""FullPath"" text NOT NULL, ""FileName"" text NOT NULL, ""FileSize"" INTEGER NOT NULL, ""OldFullPath"" text, ""OldFileName"" text, ""UserName"" text, ""MachineName"" text, ""IpAddress"" text, ""ProcessName"" text)";
								Int32 createEvents = cmd.ExecuteNonQuery();

								// Following a database upgrade, make sure we don't perform the upgrade a second time
								cmd.CommandText = @"INSERT INTO SchemaInformation (SchemaVersion) VALUES ('v1.4')";
								Int32 insertInfo = cmd.ExecuteNonQuery();
							}
						}
					}
				}
				catch (SQLiteException ex)
				{
					Log.Error(ex, "Failed to open/create events database in the {0} folder.", Path.GetFullPath(path));
					throw;
				}
				catch (ArgumentNullException ex)
				{
					Log.Error(ex, "Failed to open/create events database in the {0} folder.", Path.GetFullPath(path));
					throw;
				}
			}
		}

		#endregion

		#region Public Methods *******************************************************************

		/// <summary>Loads all of the currently saved monitoring events.</summary>
		/// <returns>A list of events that have been saved in the database.</returns>
		public IEnumerable<MonitoringEventArgs> Load()
		{
			// Clear what's in memory, but not what's in the database.
			Clear(false);

			// Holding databaseLock keeps a flush from writing while rows are read.
			lock (databaseLock)
			{
				using (var connection = CreateAndOpenConnectionInternal())
				using (var cmd = new SQLiteCommand("SELECT EventTime, DirectoryPath, EventType, FullPath, FileName, FileSize, OldFullPath, OldFileName, UserName, MachineName, IpAddress, ProcessName FROM MonitoringEvents", (SQLiteConnection)connection))
				{
					SQLiteDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						MonitoringEventArgs newEvent = new MonitoringEventArgs(false) { EventTime = reader.GetDateTime(0) };
						newEvent.DirectoryPath = reader.GetString(1);
						newEvent.EventType = (MonitoringEventTypes)reader.GetInt32(2);
						newEvent.FullPathFast = reader.GetString(3);
						newEvent.FileName = reader.GetString(4);
						newEvent.FileSize = reader.GetInt64(5);
						newEvent.OldFullPath = reader.IsDBNull(6) ? String.Empty : reader.GetString(6);
						newEvent.OldFileName = reader.IsDBNull(7) ? String.Empty : reader.GetString(7);

						// User information is built only when UserName has text. Null machine, IP
						// or process columns become empty strings.
						if (!reader.IsDBNull(8) && !String.IsNullOrEmpty(reader.GetString(8)))
						{
							newEvent.User = new UserInformation(
								reader.IsDBNull(8) ? String.Empty : reader.GetString(8),
								reader.IsDBNull(9) ? String.Empty : reader.GetString(9),
								reader.IsDBNull(10) ? String.Empty : reader.GetString(10),
								reader.IsDBNull(11) ? String.Empty : reader.GetString(11));
						}

						// Rows are keyed by GetHashCode. When two rows share a hash, only the
						// first one read is kept.
						this.monitoringEvents.TryAdd(newEvent.GetHashCode(), newEvent);
					}

					reader.Close();
				}
			}

			Log.Info("{0} events were loaded from the database.", this.monitoringEvents.Skip(0).Count());
			// The returned sequence is lazy, so a caller that enumerates after Clear sees nothing.
			return this.Events;
		}

		/// <summary>Determines if the specified event is a unique event, so we know whether or not to add it to the collection.</summary>
		/// <param name="eventArgs">The event arguments. Must not be nulls.</param>
		/// <returns><c>True</c> if the event is a unique event what was not already in the collection; otherwise <c>false</c>.</returns>
		public Boolean HandleUniqueEvent(MonitoringEventArgs eventArgs)
		{			
			if (eventArgs != null)
			{
				Int32 uniqueCode = eventArgs.GetUniqueCode();
				if (!this.uniqueEvents.ContainsKey(uniqueCode))
				{
					try
					{
						// The finally block runs after this expression is evaluated. The entry is
						// stored even when the event is judged a duplicate, so a later event with
						// the same unique code returns false at the ContainsKey check. True means
						// the event matched nothing within the time window and was newly added.
						return !IsDuplicateEvent(this.uniqueEvents.Values, eventArgs, true) && this.uniqueEvents.TryAdd(uniqueCode, eventArgs);
					}
					finally
					{
						// Update the existing value with the new one, since we always want to be working with the most recent event
						this.uniqueEvents[uniqueCode] = eventArgs;
					}
				}
			}

			return false;
		}

		/// <summary>Saves the specified monitoring event.</summary>
		/// <param name="eventArgs">The event arguments that contains fields to save to the database.</param>
		/// <returns><c>True</c> if the event was queued to be written to the database; otherwise <c>false</c>.</returns>
		public Boolean Save(MonitoringEventArgs eventArgs)
		{
			// Pause the trim timer while the event is being added
			lock (timerLock)
			{
				// Save checks for null under timerLock, so it does not touch the timer after
				// Dispose has released it.
				if (trimExcessTimer != null) { trimExcessTimer.Stop(); }
			}

			try
			{
				// Always check for nulls...
				if (eventArgs != null)
				{
					// Get a unique code for the event, which we'll use to control what we put in our collection
					Int32 uniqueCode = eventArgs.GetHashCode();

					// Only do things if we haven't processed this event before (that we can tell, at least)
					if (!this.monitoringEvents.ContainsKey(uniqueCode))
					{
						lock (addEventLock)
						{
							// Due to things like drag/drop or move/recycle, we may get about the same event about 5+ times, so make sure to only process the action against our saved database once.
							Boolean isDuplicateEvent = IsDuplicateEvent(this.monitoringEvents.Values, eventArgs, false);

							// Check one more time if this is a duplicate event before adding it
							if (!this.monitoringEvents.ContainsKey(uniqueCode))
							{
								// Regardless of whether it's a duplicate or a new event we need to display, keep track of it!
								this.monitoringEvents[uniqueCode] = eventArgs;

								// Not a duplicate event. Add it to our local database
								if (!isDuplicateEvent)
								{
									// Enqueuing is thread-safe since this is a concurrent queue
									this.saveEventQueue.Enqueue(eventArgs);

									// Writes immediately rather than waiting up to 5 s for the
									// save timer. The timer flushes anything left over.
									this.SaveEventQueueToDatabase();
									return true;
								}
							}
						}
					}
				}
			}
			finally
			{
				lock (timerLock)
				{
					if (trimExcessTimer != null) { trimExcessTimer.Start(); }
				}
			}
			
			return false;
		}

		/// <summary>Trims the excess events from memory (from both  <see cref="monitoringEvents"/> and <see cref="uniqueEvents"/>). Data is preserved in the database, just removed from memory to keep the collection smaller.</summary>
		/// <returns>The number of events that were trimmed from <see cref="monitoringEvents"/>.</returns>
		public Int32 TrimExcess()
		{
			// Only uniqueEvents and monitoringEvents are trimmed. The database keeps every row.
			Int32 uniqueTotal = this.uniqueEvents.Skip(0).Count();

			if (uniqueTotal > MaxEvents)
			{
				Int32 removeCount = (uniqueTotal - MaxEvents) + (MaxEvents / 10);
				// Example: 1200 entries gives removeCount = 200 + 100 = 300, leaving 900.
				for (int i = 0; i < removeCount; i++)
				{
					var events = this.uniqueEvents.Select(p => p.Value);
					// ConcurrentDictionary has no ordering, so this removes whichever value the
					// enumeration yields first.
					MonitoringEventArgs earliestEvent = events.FirstOrDefault();
					if (earliestEvent != null)
					{
						MonitoringEventArgs removeMe;
						this.uniqueEvents.TryRemove(earliestEvent.GetUniqueCode(), out removeMe);
					}
				}
			}

			// The return value counts removals from monitoringEvents only, not from uniqueEvents.
			Int32 returnValue = 0;
			Int32 total = this.monitoringEvents.Skip(0).Count();
			if (total > MaxEvents)
			{
				Int32 removeCount = (total - MaxEvents) + (MaxEvents / 10);
				for (int i = 0; i < removeCount; i++)
				{
					var events = this.monitoringEvents.Select(p => p.Value);
					MonitoringEventArgs earliestEvent = events.FirstOrDefault();
					if (earliestEvent != null)
					{
						MonitoringEventArgs removeMe;
						if (this.monitoringEvents.TryRemove(earliestEvent.GetHashCode(), out removeMe))
						{
							++returnValue;
						}
					}
				}
			}

			return returnValue;
		}

		/// <summary>Clears all events from memory and, if requested, the database.</summary>
		/// <param name="clearDatabase">if set to <c>true</c> then it will also delete all monitoring events from the database.</param>
		public void Clear(Boolean clearDatabase)
		{
			// Both in-memory sets are emptied even when clearDatabase is false.
			this.uniqueEvents.Clear();
			this.monitoringEvents.Clear();

			// Only clear the database when requested
			if (clearDatabase)
			{
				lock (databaseLock)
				{
					try
					{
						using (var connection = CreateAndOpenConnectionInternal())
						using (var deleteCommand = new SQLiteCommand("DELETE FROM MonitoringEvents", (SQLiteConnection)connection))
						{
							Int32 rowsAffected = deleteCommand.ExecuteNonQuery();
						}
					}
					catch (SQLiteException ex)
					{
						Log.Error(ex, "Unable to clear events.");
						throw;
					}
				}
			}
		}

		#endregion

		#region IDisposable Members **************************************************************

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Stop the save queue timer
			if (this.saveQueueTimer != null)
			{
				// The save timer is released first so that no new scheduled flush starts during
				// shutdown.
				this.saveQueueTimer.Dispose();
				this.saveQueueTimer = null;
			}

			// Stop the trim timer
			lock (timerLock)
			{
				if (this.trimExcessTimer != null)
				{
					this.trimExcessTimer.Dispose();
					this.trimExcessTimer = null;
				}
			}

			// Write any pending events to the database
			this.SaveEventQueueToDatabase();

			// We don't want to clear the database, since we may save settings and monitoring events in it!
			this.Clear(false);
		}

		#endregion

		#region Private Methods *******************************************************************

		/// <summary>Determines whether the specified event is a duplicate event.</summary>
		/// <param name="events">The existing events to check against.</param>
		/// <param name="candidate">The event to check against the existing event list.</param>
		/// <param name="skipLogging">A value indicating whether logging of the detected duplicate should be skipped.</param>
		/// <returns><c>True</c> if the event is a duplicate of an event in the list; <c>false</c> if it's not.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complex things will be complex...")]
		private static Boolean IsDuplicateEvent(IEnumerable<MonitoringEventArgs> events, MonitoringEventArgs candidate, Boolean skipLogging)
		{
			if (events != null)
			{
				if (candidate != null)
				{
					// Not that all file events are duplicates, but they are minor inconvenience when they do happen...
					if (candidate.EventType == MonitoringEventTypes.FileChanged || candidate.EventType == MonitoringEventTypes.FileCreated || candidate.EventType == MonitoringEventTypes.FileRenamed)
					{
						// If it's a synthetic event, Files Changed events are duplicated a whole LOT. Like 12+ times in a second, since it is triggered for each 64kb block of a file.
						if (candidate.IsSyntheticEvent)
						{
							// ToList takes a snapshot, because the dictionary values can change on
							// other threads while this loop runs.
							foreach (MonitoringEventArgs existingEvent in events.Where(p => p.IsSyntheticEvent).ToList())
							{
								if (String.Equals(existingEvent.FullPath, candidate.FullPath, StringComparison.Ordinal) && ((candidate.EventTime - existingEvent.EventTime).TotalSeconds < 1.0))
								{
									// Only log debug events if it's rapid events
									if (!skipLogging)
									{
										if (existingEvent.DirectoryPath.Equals(candidate.DirectoryPath))
										{
											Log.Debug("Ignoring a duplicate synthetic event against File {0} at {1} vs {2}.", candidate.FullPath, existingEvent.EventTime.ToLongTimeString(), candidate.EventTime.ToLongTimeString());
										}
									}

									return true;
								}
							}
						}
						else
						{
							foreach (MonitoringEventArgs existingEvent in events.Where(p => !p.IsSyntheticEvent).ToList())
							{
								if (String.Equals(existingEvent.FullPath, candidate.FullPath, StringComparison.Ordinal) && (candidate.EventTime - existingEvent.EventTime).TotalSeconds < 1.0)
								{
									// Only log debug events if it's rapid events
									if (!skipLogging)
									{
										if (existingEvent.DirectoryPath.Equals(candidate.DirectoryPath))
										{
											Log.Debug("Ignoring a duplicate event against File {0} at {1} vs {2}.", candidate.FullPath, existingEvent.EventTime.ToLongTimeString(), candidate.EventTime.ToLongTimeString());
										}
									}

									return true;
								}
							}
						}
					}
					else if(candidate.EventType == MonitoringEventTypes.DirectoryCreated)
					{
						foreach (MonitoringEventArgs existingEvent in events.Where(p => p.EventType == MonitoringEventTypes.DirectoryCreated).ToList())
						{
							if (String.Equals(existingEvent.FullPath, candidate.FullPath, StringComparison.Ordinal) && (candidate.EventTime-existingEvent.EventTime).TotalSeconds < 2.0)
							{
								if (!skipLogging)
								{
									if (existingEvent.DirectoryPath.Equals(candidate.DirectoryPath))
									{
										Log.Debug("Ignoring a duplicate created event against Directory {0} at {1} vs {2}.", candidate.FullPath, existingEvent.EventTime.ToLongTimeString(), candidate.EventTime.ToLongTimeString());
									}
								}

								return true;
							}
						}
					}
					else if (candidate.EventType == MonitoringEventTypes.DirectoryChanged)
					{
						foreach (MonitoringEventArgs existingEvent in events.Where(p => p.EventType == MonitoringEventTypes.DirectoryChanged).ToList())
						{
							if (String.Equals(existingEvent.FullPath, candidate.FullPath, StringComparison.Ordinal) && (candidate.EventTime - existingEvent.EventTime).TotalSeconds < 1.0)
							{
								// Only log debug events if it's rapid events
								if (!skipLogging)
								{
									if (existingEvent.DirectoryPath.Equals(candidate.DirectoryPath))
									{
										Log.Debug("Ignoring a duplicate event against Directory {0} at {1} vs {2}.", candidate.FullPath, existingEvent.EventTime.ToLongTimeString(), candidate.EventTime.ToLongTimeString());
									}
								}

								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>Saves the event queue to database.</summary>
		private void SaveEventQueueToDatabase()
		{
			// Since most of the time we aren't adding events to the database, this avoids the opening/closing of the connection
			if (this.saveEventQueue.Count == 0)
			{
				return;
			}

			lock (databaseLock)
			{
				// Checked again under the lock, because another thread may have drained the queue
				// after the unlocked check.
				if (this.saveEventQueue.Count > 0)
				{
					try
					{
						// Open once and write batch of events
						using (DbConnection connection = CreateAndOpenConnectionInternal())
						using (var transaction = connection.BeginTransaction())
						{
							MonitoringEventArgs e = null;
							// Events leave the queue as they are inserted. If a SQLiteException
							// occurs, the transaction is disposed without Commit and rolled back,
							// and the dequeued events are not put back in the queue.
							while (this.saveEventQueue.TryDequeue(out e))
							{
								// The ? placeholders are positional, so values bind in the order
								// of the AddWithValue calls below, not by their names; that order
								// must match the column list.
								using (var cmd = new SQLiteCommand(@"INSERT INTO MonitoringEvents (EventTime, DirectoryPath, EventType, FullPath, FileName, FileSize, OldFullPath, OldFileName, UserName, MachineName, IpAddress, ProcessName) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", (SQLiteConnection)connection))
								{
									cmd.Parameters.AddWithValue("EventTime", e.EventTime);
									cmd.Parameters.AddWithValue("DirectoryPath", e.DirectoryPath);
									cmd.Parameters.AddWithValue("EventType", (Int32)e.EventType);
									cmd.Parameters.AddWithValue("FullPath", e.FullPath);
									cmd.Parameters.AddWithValue("FileName", e.FileName);
									cmd.Parameters.AddWithValue("FileSize", e.FileSize);

									// Empty strings are stored as NULL. Load turns NULL back into
									// String.Empty, so an empty value round-trips.
									if (!String.IsNullOrEmpty(e.OldFullPath)) { cmd.Parameters.AddWithValue("OldFullPath", e.OldFullPath); } else { cmd.Parameters.AddWithValue("OldFullPath", DBNull.Value); }
									if (!String.IsNullOrEmpty(e.OldFileName)) { cmd.Parameters.AddWithValue("OldFileName", e.OldFileName); } else { cmd.Parameters.AddWithValue("OldFileName", DBNull.Value); }

									if (e.User != null)
									{
										cmd.Parameters.AddWithValue("UserName", e.User.UserName);
										cmd.Parameters.AddWithValue("MachineName", e.User.MachineName);
										cmd.Parameters.AddWithValue("IpAddress", e.User.IpAddress);
										cmd.Parameters.AddWithValue("ProcessName", e.User.ProcessName);
									}
									else
									{
										cmd.Parameters.AddWithValue("UserName", DBNull.Value);
										cmd.Parameters.AddWithValue("MachineName", DBNull.Value);
										cmd.Parameters.AddWithValue("IpAddress", DBNull.Value);
										cmd.Parameters.AddWithValue("ProcessName", DBNull.Value);
									}

									Int32 rowsAffected = cmd.ExecuteNonQuery();
								}
							}

							transaction.Commit();
						}
					}
					catch (SQLiteException ex)
					{
						Log.Error(ex, "Unable to save events.");
					}

					// Because this can be called at any time, this will help ensure we don't grow infinitely.
					Int32 trimmed = this.TrimExcess();
				}
			}
		}

		/// <summary>Creates and opens a connection to the SQLite database.</summary>
		/// <returns>The opened connection.</returns>
		private DbConnection CreateAndOpenConnectionInternal()
		{
			return this.CreateAndOpenConnectionInternal(false);
		}

		/// <summary>Creates and opens a connection to the SQLite database.</summary>
		/// <param name="isRetry">A value indicating whether this is already the second attempt.</param>
		/// <returns>The opened connection.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Object is disposed of by parent object.")]
		private DbConnection CreateAndOpenConnectionInternal(Boolean isRetry)
		{
			DbConnection connection = null;
			var dbPath = this.pathHelper.SqliteMonitoringEventsDatabase;
			try
			{
				// Create the database on disk if it doesn't exist
				if (!File.Exists(dbPath))
				{
					CreateEventsDatabase(dbPath);
				}

				connection = new SQLiteConnection(String.Format(CultureInfo.InvariantCulture, @"Data Source={0}", dbPath));
				if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
				}

				return connection;
			}
			catch (PlatformNotSupportedException ex)
			{
				if (connection != null)
				{
					connection.Dispose();
					connection = null;
				}

				Log.Error(ex, "Failed to open/create the events database.");
				throw;
			}
			catch (SQLiteException ex)
			{
				// Move the bad database file and create a new one.
				// This will prevent all of the data loss (we don't want to delete their old file) and errors if we detect corruption in the database we have
				if (connection != null)
				{
					connection.Dispose();
					connection = null;
				}

				Log.Error(ex, "Failed to open/create the events database.");

				if (File.Exists(dbPath))
				{
					// The damaged file is kept under a timestamped name, and a fresh database is
					// then created at the original path.
					File.Move(dbPath, String.Concat(dbPath, "_", DateTime.Now.ToString("yyyyMMdd_hhmmss", CultureInfo.InvariantCulture)));
				}

				CreateEventsDatabase(dbPath);

				// Perform a second attempt
				if (isRetry)
				{
					throw;
				}
				else
				{
					return this.CreateAndOpenConnectionInternal(true);
				}
			}
			catch (Exception)
			{
				if (connection != null)
				{
					connection.Dispose();
					connection = null;
				}

				throw;
			}
		}

		/// <summary>Handles the Elapsed event of the trim excess timer.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
		private void TrimExcess_OnTimedEvent(Object sender, ElapsedEventArgs e)
		{
			Log.Trace("Trimming {0} Excess Events from memory", this.TrimExcess());
		}

		/// <summary>Handles the Elapsed event of the save queue timer.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
		private void SaveQueueTimer_OnTimedEvent(Object sender, ElapsedEventArgs e)
		{
			SaveEventQueueToDatabase();
		}

		#endregion
	}
}
