#define CODE_ANALYSIS

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alphaleonis.Win32.Filesystem;
using App.Holders;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using FileInfo = Alphaleonis.Win32.Filesystem.FileInfo;
using Path = Alphaleonis.Win32.Filesystem.Path;
using Timer = System.Timers.Timer;

namespace SyroNor.Core.Monitoring
{
	/// <summary>
	/// Provides an abstraction around a management service, which observes any changes to a directory's 
	/// contents and reports the changes, such as creation, additions, wipes, etc.
	/// </summary>
	/// <remarks>
	/// The directory may be on the local machine or on a UNC accessible network resource.<br/>
	/// <see cref="Path"/> is used because it provides long path handling.
	/// </remarks>
	[Serializable]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification = "Ignoring for now because it would require some significant changes, need to address this at some stage.")]
	public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
	{
		private const string SettingsKey = @"/6cpywLRDp.";

		/// <summary>
		/// Characters not allowed in Windows file names, plus the control characters U+0000 to
		/// U+000B.
		/// </summary>
		[NonSerialized]
		private static readonly string[] IgnoredNames = new[]
		{
			":", @"""", "<", ">", "|", "\0", "\x001", "\x002", "\x003", "\x004", "\x005", "\x006", "\a", "\b", "\t",
			"\n", "\v"
		};

		/// <summary>
		/// Static, so one lock is shared by every monitor instance.
		/// </summary>
		[NonSerialized]
		private static readonly ReaderWriterLockSlim StateLock = new ReaderWriterLockSlim();

		private readonly ConcurrentDictionary<string, IDictionary<string, object>> pluginSettings;
		private readonly ConcurrentQueue<FileChangeEvent> eventQueue;
		private readonly ISet<string> includePatterns;
		private readonly ISet<string> excludePatterns;

		[NonSerialized]
		private readonly IDictionary<MonitoringEventTypes, MonitoringEventArgs> eventArgsByType;

		[NonSerialized] private readonly CancellationToken cancellationToken;
		[NonSerialized] private CancellationTokenSource cancellationSource;
		[NonSerialized] private bool isDisposed;
		[NonSerialized] private bool errorLogged;

		/// <summary>
		/// NonShared gives each monitor its own plugin instances; the shared system plugins below
		/// are one instance per container.
		/// </summary>
		[ImportMany(RequiredCreationPolicy = CreationPolicy.NonShared)]
		private IEnumerable<IMonitoringPlugin> monitorPlugins;

		[ImportMany(RequiredCreationPolicy = CreationPolicy.Shared)]
		private IEnumerable<IMonitoringPluginSystem> systemPlugins;

		[NonSerialized] private EventLogUserDetection eventLogDetector;
		[NonSerialized] private string previousPath;
		[NonSerialized] private string localPathCache;
		[NonSerialized] private TimeSpan inactivityTime;
		[NonSerialized] private Timer flushTimer;
		[NonSerialized] private Timer snapshotTimer;
		[NonSerialized] private Timer idleTimer;
		[NonSerialized] private bool bufferEnabled;
		[NonSerialized] private bool inactivityForAllEvents;
		[NonSerialized] private bool isSuspended;
		[NonSerialized] private DirectoryWatcher fileWatcher2;
		[NonSerialized] private FileSystemWatcher fileWatcher;
		[NonSerialized] private FileSnapshotWatcher fileScanner;
		[NonSerialized] private MappedDrive mappedDrive;

		private MonitoringEventTypes eventTypes;

		private EventHandler<PluginErrorEventArgs> PluginErrorHandler;
		private EventHandler<MonitoringEventArgs> MonitoringEventHandler;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileSystemMonitor"/> class.
		/// </summary>
		public FileSystemMonitor()
		{
			pluginSettings = new ConcurrentDictionary<string, IDictionary<string, object>>();
			eventQueue = new ConcurrentQueue<FileChangeEvent>();
			includePatterns = new HashSet<string>();
			excludePatterns = new HashSet<string>();

			// Each key is added with a null placeholder, which fixes the set of event types; Add
			// throws on a duplicate, so a type listed twice fails construction. The keys are the
			// types ProcessEventQueue looks up (a rename is kept under Changed).
			var events = new Dictionary<MonitoringEventTypes, MonitoringEventArgs>();
			events.Add(MonitoringEventTypes.Created, null);
			events.Add(MonitoringEventTypes.Changed, null);
			events.Add(MonitoringEventTypes.Deleted, null);
			events.Add(MonitoringEventTypes.Error, null);
			events.Add(MonitoringEventTypes.Inactivity, null);
			eventArgsByType = events;

			cancellationSource = new CancellationTokenSource();
			// Empty lists keep enumeration safe before composition fills the imports.
			monitorPlugins = new List<IMonitoringPlugin>();
			systemPlugins = new List<IMonitoringPluginSystem>();

			previousPath = string.Empty;
			localPathCache = string.Empty;
			inactivityTime = TimeSpan.Zero;

			// A System.Timers.Timer built with an interval stays disabled until started.
			flushTimer = new Timer(MonitoringResources.DefaultStatSyncInterval);
			snapshotTimer = new Timer(MonitoringResources.DefaultWorkerInterval);

			Id = Guid.NewGuid();
			Stats = new Statistics();
			CompressItems = MonitoringResources.DefaultCompressionEnabled;
			EncryptItems = MonitoringResources.DefaultEncryptionEnabled;

			// ToList copies the keys first, because assigning through the indexer while
			// enumerating the live key collection throws InvalidOperationException.
			foreach (var type in eventArgsByType.Keys.ToList())
				eventArgsByType[type] = new MonitoringEventArgs(this, MonitoringResources.DefaultEnabled) {DateTime = default(DateTime)};

			// The field is readonly, so the token is tied to the source created above for the
			// lifetime of the instance.
			cancellationToken = cancellationSource.Token;

			fileWatcher2 = new DirectoryWatcher();
			fileWatcher2.Error += OnBufferError;
			fileWatcher2.RetryCount = MonitoringResources.DefaultFileSystemWatcherRetry;

			// If configuring the watcher throws, it is disposed before rethrowing so a failed
			// constructor does not leave it holding its buffer and handle.
			try
			{
				fileWatcher = new FileSystemWatcher();
				fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Security | NotifyFilters.Attributes | NotifyFilters.LastWrite;
				fileWatcher.Error += OnBufferError;
				fileWatcher.InternalBufferSize = MonitoringResources.DefaultInternalBufferSize;
			}
			catch (Exception)
			{
				if (fileWatcher != null)
					fileWatcher.Dispose();

				throw;
			}

			snapshotTimer.Elapsed += OnSnapshotTimerElapsed;
			flushTimer.Elapsed += OnFlushElapsed;

			// A new monitor (MonitorManager.Add) reports the four file events in the whole tree
			// until its settings say otherwise (ReadXml).
			EventTypes = MonitoringEventTypes.Created | MonitoringEventTypes.Changed | MonitoringEventTypes.Deleted | MonitoringEventTypes.Renamed;
			IncludeSubdirectories = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FileSystemMonitor"/> class.
		/// </summary>
		/// <param name="directoryPath">The directory path to monitor, this will also be the user defined path.</param>
		/// <exception cref="ArgumentNullException">path cannot be empty.</exception>
		public FileSystemMonitor(string directoryPath) : this()
		{
			// Empty strings are rejected as well as null.
			if (string.IsNullOrEmpty(directoryPath)) throw new ArgumentNullException("directoryPath");
			// Trailing separators are stripped, e.g. @"\\server\share\data\" becomes
			// @"\\server\share\data".
			PathToMonitor = directoryPath.TrimEnd(Path.DirectorySeparatorChar);
			UserDefinedPath = PathToMonitor;
			// Depends on UserDefinedPath, so it must run after that is set.
			LocalPath = ResolveLocalPath(UserDefinedPath);
		}

		/// <summary>
		/// Occurs when a plugin reports an error.
		/// </summary>
		public event EventHandler<PluginErrorEventArgs> PluginError
		{
			// Lock-free subscribe: another thread may change the handler between the read and the
			// exchange, so CompareExchange only stores the combined delegate if the field still
			// holds the value read, and the loop retries otherwise.
			add
			{
				EventHandler<PluginErrorEventArgs> current = PluginErrorHandler;
				EventHandler<PluginErrorEventArgs> previous;
				do
				{
					previous = current;
					var combined = (EventHandler<PluginErrorEventArgs>)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref PluginErrorHandler, combined, previous);
				} while (current != previous);
			}
			// Same retry loop as add; Delegate.Remove yields null once the last handler is gone,
			// so callers must check for null before raising.
			remove
			{
				EventHandler<PluginErrorEventArgs> current = PluginErrorHandler;
				EventHandler<PluginErrorEventArgs> previous;
				do
				{
					previous = current;
					var reduced = (EventHandler<PluginErrorEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref PluginErrorHandler, reduced, previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Occurs when a monitoring event is raised.
		/// </summary>
		public event EventHandler<MonitoringEventArgs> MonitoringEvent
		{
			// Same compare-and-swap pattern as PluginError, so subscribers can attach from any
			// thread without a lock.
			add
			{
				EventHandler<MonitoringEventArgs> current = MonitoringEventHandler;
				EventHandler<MonitoringEventArgs> previous;
				do
				{
					previous = current;
					var combined = (EventHandler<MonitoringEventArgs>)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref MonitoringEventHandler, combined, previous);
				} while (current != previous);
			}
			remove
			{
				EventHandler<MonitoringEventArgs> current = MonitoringEventHandler;
				EventHandler<MonitoringEventArgs> previous;
				do
				{
					previous = current;
					var reduced = (EventHandler<MonitoringEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref MonitoringEventHandler, reduced, previous);
				} while (current != previous);
			}
		}

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[Browsable(false)]
		public Guid Id { get; set; }

		/// <summary>
		/// Gets the statistics.
		/// </summary>
		/// <value>The statistics.</value>
		[Browsable(false)]
		public Statistics Stats { get; private set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		[DisplayName("Description")]
		public string Description { get; set; }

		/// <summary>
		/// Gets the path to monitor.
		/// </summary>
		/// <value>The path to monitor.</value>
		[DisplayName("Path")]
		public string PathToMonitor { get; private set; }

		/// <summary>
		/// Gets the user defined path.
		/// </summary>
		/// <value>The user defined path.</value>
		[DisplayName("Path")]
		public string UserDefinedPath { get; private set; }
	}
}
