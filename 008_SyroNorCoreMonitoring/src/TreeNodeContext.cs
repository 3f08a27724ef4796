/*
 * Detects changes under a root directory by walking it into a list of StaticFileInfo entries and
 * comparing that list with the copy stored in a snapshot file by BinaryFormatter. When the two
 * lists differ, the file is rewritten. IncludeOrExcludeFiles drives each round: GetSnapshot scans,
 * the stored list is read back through SnapshotBinder, and two set differences are left in
 * oldFiles and newFiles. The query methods turn those differences into FileSystemEventArgs, so
 * they return empty until a round has found a difference, and again after ResetCache. Entries
 * passed to IncludeOrExcludeFile go into two caches that are subtracted from those differences.
 */
#define CODE_ANALYSIS
#pragma warning disable 693
namespace SyroNor.Core.Monitoring
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;

    using SyroNor.Core.Logging;
    using SyroNor.Core.Monitoring.Snapshot;

    #endregion

    /// <summary>The treenodecontext.</summary>
    internal sealed class TreeNodeContext : IDisposable
    {
        #region Constants and Fields

        /// <summary>
        ///   The binary serializer.
        /// </summary>
        private readonly BinaryFormatter binarySerializer;

        /// <summary>
        ///   The cancellation token.
        /// </summary>
        private readonly CancellationToken cancelToken;

        /// <summary>
        ///   The directory snapshot.
        /// </summary>
        private readonly string directorySnapshot = string.Empty;

        /// <summary>
        ///   The first snapshot cache.
        /// </summary>
        private readonly SynchronizedCollection<StaticFileInfo> firstSnapshotCache = new SynchronizedCollection<StaticFileInfo>();

        /// <summary>
        ///   The lock object.
        /// </summary>
        private readonly string rootLock = string.Empty;

        /// <summary>
        ///   The second snapshot cache.
        /// </summary>
        private readonly SynchronizedCollection<StaticFileInfo> secondSnapshotCache = new SynchronizedCollection<StaticFileInfo>();

        // ReSharper disable InconsistentNaming
        /// <summary>The _cancel token source.</summary>
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

        // ReSharper restore InconsistentNaming

        /// <summary>The _new files.</summary>
        private IEnumerable<StaticFileInfo> newFiles;

        /// <summary>The _old files.</summary>
        private IEnumerable<StaticFileInfo> oldFiles;

        #endregion

        #region Constructors and Destructors

        /// <summary>Initializes a new instance of the <see cref="TreeNodeContext"/> class.</summary>
        /// <param name="lockObject">The lock object.</param>
        /// <param name="snapshot">The snapshot.</param>
        public TreeNodeContext(string lockObject, string snapshot)
        {
            // The token is taken once from the source. The scan polls this field, and the field
            // stays assigned after Dispose drops the source.
            this.cancelToken = this.cancelTokenSource.Token;

            // rootLock is the directory that gets scanned and directorySnapshot is the file the
            // scan is saved to. Neither is checked here; IncludeOrExcludeFiles tests that the
            // directory exists on every call.
            this.rootLock = lockObject;
            this.directorySnapshot = snapshot;

            var formatter = new BinaryFormatter();

            // Low filter level, type names written only when needed, and SnapshotBinder deciding
            // which types Deserialize may create.
            formatter.FilterLevel = TypeFilterLevel.Low;
            formatter.TypeFormat = FormatterTypeStyle.TypesWhenNeeded;
            formatter.Binder = new SnapshotBinder();

            this.binarySerializer = formatter;
        }

        #endregion

        #region Properties

        /// <summary>Gets the last write time.</summary>
        public DateTime LastWriteTime
        {
            get
            {
                // Uses local time, as File.GetLastWriteTime returns it. With no snapshot file yet,
                // the property gives DateTime.MaxValue, which sorts after every real timestamp.
                var snapshotExists = File.Exists(this.directorySnapshot);

                if (snapshotExists)
                {
                    return File.GetLastWriteTime(this.directorySnapshot);
                }

                return DateTime.MaxValue;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>The dispose.</summary>
        [SuppressMessage(
            "Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "cancelTokenSource", Justification = "Refuse to dispose the cancellation token source, just causes token checks to break.")]
        public void Dispose()
        {
            // The null check makes repeated Dispose calls do nothing. The SuppressMessage
            // attribute above is kept in the build because CODE_ANALYSIS is defined at the top of
            // the file.
            if (this.cancelTokenSource != null)
            {
                this.cancelTokenSource.Dispose();
                this.cancelTokenSource = null;
            }
        }

        /// <summary>The include or exclude file.</summary>
        /// <param name="file">The file.</param>
        public void IncludeOrExcludeFile(FileInfo file)
        {
            // Null files are ignored. The IsInLongPathFormat test picks which difference the entry
            // is later removed from: firstSnapshotCache is subtracted from oldFiles and
            // secondSnapshotCache from newFiles.
            if (file != null)
            {
                if (file.IsInLongPathFormat())
                {
                    this.firstSnapshotCache.Add(file.ToBytes());
                }
                else
                {
                    this.secondSnapshotCache.Add(file.ToBytes());
                }
            }
        }

        /// <summary>The include or exclude files.</summary>
        /// <param name="onlyCheckSize">The only check size.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>the bool.</returns>
        public bool IncludeOrExcludeFiles(bool onlyCheckSize, Func<string, bool> filter)
        {
            // A missing root returns false before the snapshot file is touched, so no file is
            // created for it.
            if (!Directory.Exists(this.rootLock))
            {
                return false;
            }

            // snapshot receives the current scan and newSnapshot holds what is read back from the
            // file. The empty default means a failed read compares as if nothing was stored.
            var snapshot = new List<StaticFileInfo>();
            var newSnapshot = new List<StaticFileInfo>();

            try
            {
                var stopwatch = Stopwatch.StartNew();

                // A null filter becomes one that accepts every path.
                this.GetSnapshot(this.rootLock, onlyCheckSize, snapshot, filter ?? (entry => true));

                stopwatch.Stop();

                Logger.LogMessage("Snapshot took {0} for {1} files in '{2}'.", stopwatch.Elapsed, snapshot.Count, this.rootLock);
            }
            catch (IOException ex)
            {
                Logger.LogWarning(ex, "Unable to take snapshot for '{0}', aborting.", this.rootLock);
                return false;
            }

            // A cancelled walk can leave snapshot partly filled. Returning here keeps that partial
            // list from being compared or written.
            if (this.cancelToken.IsCancellationRequested)
            {
                return false;
            }

            try
            {
                // OpenOrCreate means the first run creates an empty file and takes the zero-length
                // branch below.
                using (var fileStream = File.Open(this.directorySnapshot, FileMode.OpenOrCreate))
                {
                    if (fileStream.Length > 0)
                    {
                        try
                        {
                            fileStream.Seek(0, SeekOrigin.Begin);
                            // If the file holds some other type, `as` yields null, which is
                            // replaced below. If the binder rejects a type or the data is corrupt,
                            // the SerializationException is logged and newSnapshot keeps its empty
                            // default.
                            newSnapshot =
                                this.binarySerializer.Deserialize(fileStream) as List<StaticFileInfo>;
                        }
                        catch (SerializationException ex)
                        {
                            Logger.LogWarning(ex, "Failed to deserialize the directory snapshot '{0}'.", this.directorySnapshot);
                        }

                        if (newSnapshot == null)
                        {
                            newSnapshot = new List<StaticFileInfo>();
                        }
                    }
                    else
                    {
                        // A zero-length file makes the current scan the baseline. The method
                        // returns true without setting oldFiles or newFiles, so the query methods
                        // still report the previous differences, or nothing.
                        this.binarySerializer.Serialize(fileStream, snapshot);
                        return true;
                    }
                }
            }
            catch (IOException ex)
            {
                // A failure to open or read also returns true and leaves the stored file and both
                // differences as they were.
                Logger.LogError(ex, "Failed to get the snapshot '{0}'. Writing new one.", this.directorySnapshot);
                return true;
            }

            var entryFilter = new PcitureHelper();

            // SequenceEqual is order-sensitive and applies PcitureHelper pair by pair. The same
            // files in another scan order therefore count as a change. An equal result returns
            // false and leaves the file and the differences untouched.
            if (snapshot.SequenceEqual(newSnapshot, entryFilter))
            {
                Logger.LogMessage("Directory '{0}' not modified, skipping update.", this.rootLock);
                return false;
            }

            try
            {
                // FileMode.Create truncates, so the file ends up holding only the new list.
                using (var fileStream = File.Open(this.directorySnapshot, FileMode.Create))
                {
                    this.binarySerializer.Serialize(fileStream, snapshot);
                }
            }
            catch (IOException ex)
            {
                Logger.LogError(ex, "Failed to save the snapshot '{0}'.", this.directorySnapshot);
                // A save failure still returns true, but the differences below are not computed
                // for this round.
                return true;
            }

            // Except is deferred, so the caches are read when a query method enumerates the
            // result, not now. Example: stored {a, b} and scanned {a, b2, c}, with PcitureHelper
            // telling b2 from b. oldFiles becomes {b2, c} minus any match in firstSnapshotCache.
            this.oldFiles = snapshot.Except(this.firstSnapshotCache, entryFilter).Except(newSnapshot, entryFilter);
            // With the same example, newFiles becomes {b} minus any match in secondSnapshotCache.
            this.newFiles = newSnapshot.Except(this.secondSnapshotCache, entryFilter).Except(snapshot, entryFilter);

            return true;
        }

        /// <summary>Whether files were modified or new files were added.</summary>
        /// <returns>Enumerable collection.</returns>
        public IEnumerable<FileSystemEventArgs> ModifiedOrCreatedFiles()
        {
            // Both fields are null before the first round that found a difference, and after
            // ResetCache.
            if (this.newFiles == null || this.oldFiles == null)
            {
                return Enumerable.Empty<FileSystemEventArgs>();
            }

            // oldFiles entries with no ClientType match in newFiles become Changed events. ToList
            // fixes the result at call time, because both sources are deferred queries over the
            // live caches.
            var modifiedFiles =
                this.oldFiles.Except(this.newFiles, new ClientType()).Select(
                    (entry) => new FileSystemEventArgs(WatcherChangeTypes.Changed, entry.FilePath.GetDirectory(), entry.FilePath.GetFileName()));

            return modifiedFiles.ToList();
        }

        /// <summary>Whether files were modified.</summary>
        /// <param name="newFiles"> The new files. </param>
        /// <returns>Enumerable collection.</returns>
        public IEnumerable<FileSystemEventArgs> ModifiedFiles(bool newFiles)
        {
            if (this.newFiles == null || this.oldFiles == null)
            {
                return Enumerable.Empty<FileSystemEventArgs>();
            }

            // The parameter newFiles shadows the field, which is reached only through this.
            // Intersect keeps the elements of this.newFiles, so LastMod and OldLastMod below are
            // read from those entries.
            IEnumerable<StaticFileInfo> modifiedFiles = this.newFiles.Intersect(this.oldFiles, new ClientType()).ToList();

            if (newFiles)
            {
                // A true argument keeps entries whose LastMod is later than OldLastMod, and false
                // keeps earlier ones. Equal timestamps are dropped either way.
                modifiedFiles = modifiedFiles.Where((entry) => entry.LastMod > entry.OldLastMod);
            }
            else
            {
                modifiedFiles = modifiedFiles.Where((entry) => entry.LastMod < entry.OldLastMod);
            }

            // Unlike the other query methods, this Select is not materialized. It runs over the
            // list above each time the result is enumerated.
            return modifiedFiles.Select(
                (entry) => new FileSystemEventArgs(WatcherChangeTypes.Changed, entry.FilePath.GetDirectory(), entry.FilePath.GetFileName()));
        }

        /// <summary>Whether files were removed.</summary>
        /// <returns>Enumerable collection.</returns>
        public IEnumerable<FileSystemEventArgs> RemovedFiles()
        {
            if (this.newFiles == null || this.oldFiles == null)
            {
                return Enumerable.Empty<FileSystemEventArgs>();
            }

            // newFiles entries with no ClientType match in oldFiles are reported as Deleted.
            var removedFiles = this.newFiles.Except(this.oldFiles, new ClientType());

            return removedFiles.Select(
                (entry) => new FileSystemEventArgs(WatcherChangeTypes.Deleted, entry.FilePath.GetDirectory(), entry.FilePath.GetFileName())).ToList();
        }

        /// <summary>The removed files.</summary>
        /// <returns>Enumerable collection.</returns>
        public IEnumerable<FileSystemEventArgs> RemovedFilesTest()
        {
            if (this.newFiles == null || this.oldFiles == null)
            {
                return Enumerable.Empty<FileSystemEventArgs>();
            }

            // Keeps oldFiles entries that match, by ClientType, a newFiles entry whose LastMod is
            // earlier than its OldLastMod. These are reported as Deleted.
            var removedFiles =
                this.oldFiles.Intersect(this.newFiles.Where((entry) => entry.LastMod < entry.OldLastMod), new ClientType());

            return removedFiles.Select(
                (entry) => new FileSystemEventArgs(WatcherChangeTypes.Deleted, entry.FilePath.GetDirectory(), entry.FilePath.GetFileName())).ToList();
        }

        /// <summary>The reset cache.</summary>
        public void ResetCache()
        {
            // The caches are readonly and initialized, so they are never null here. Nulling the
            // differences makes every query method return empty until the next round that finds a
            // difference.
            if (this.firstSnapshotCache != null)
            {
                this.firstSnapshotCache.Clear();
            }

            if (this.secondSnapshotCache != null)
            {
                this.secondSnapshotCache.Clear();
            }

            if (this.oldFiles != null)
            {
                this.oldFiles = null;
            }

            if (this.newFiles != null)
            {
                this.newFiles = null;
            }
        }

        #endregion

        #region Methods

        /// <summary>The get snapshot.</summary>
        /// <param name="rootPath">The root path.</param>
        /// <param name="onlyCheckSize">The only check size.</param>
        /// <param name="snapshot">The snapshot.</param>
        /// <param name="filter">The filter.</param>
        private void GetSnapshot(string rootPath, bool onlyCheckSize, ICollection<StaticFileInfo> snapshot, Func<string, bool> filter)
        {
            // DirectoryQueue only wraps the filter so it can be passed to Where.
            var directory = new DirectoryQueue { Filter = filter };

            // The stack makes the walk depth-first. Subdirectories are pushed in listing order and
            // popped in reverse, so this order fixes the snapshot order that SequenceEqual depends
            // on.
            var pending = new Stack<string>();

            pending.Push(rootPath);

            while (pending.Count > 0)
            {
                // Cancellation is checked before each directory. Returning leaves a partial
                // snapshot, which the caller discards.
                if (this.cancelToken.IsCancellationRequested)
                {
                    pending.Clear();
                    return;
                }

                var path = pending.Pop();

                string[] directories = null;

                // Subdirectories are listed only when onlyCheckSize is true. Otherwise directories
                // stays null and only rootPath's own files are scanned.
                if (onlyCheckSize)
                {
                    try
                    {
                        // A directory that cannot be listed is skipped entirely, including its
                        // files.
                        directories = Directory.GetDirectories(path);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        continue;
                    }
                    catch (DirectoryNotFoundException)
                    {
                        continue;
                    }
                    catch (PathTooLongException)
                    {
                        continue;
                    }
                }

                FileInfo[] files = null;

                try
                {
                    // These continues also drop the subdirectories already listed above, because
                    // pushing them comes later in the loop.
                    files = Directory.GetFiles(path).Select(entry => new FileInfo(entry)).ToArray();
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }
                catch (DirectoryNotFoundException)
                {
                    continue;
                }
                catch (PathTooLongException)
                {
                    continue;
                }

                if (files != null)
                {
                    //// Ignores any files that fail to add to the snapshot.
                    foreach (var fileInfo in files.Where(directory.IsFileInFilter))
                    {
                        // Breaking stops adding files, but the loop still reaches the subdirectory
                        // step, and the outer check returns on the next pass.
                        if (this.cancelToken.IsCancellationRequested)
                        {
                            break;
                        }

                        try
                        {
                            // An IOException here, for example from a file removed after listing,
                            // leaves out only that file.
                            snapshot.Add(fileInfo.ToBytes());
                        }
                        catch (IOException)
                        {
                        }
                    }
                }

                if (directories != null)
                {
                    foreach (var directoryEntry in directories)
                    {
                        // Stops pushing; the check at the top of the outer loop then ends the
                        // walk.
                        if (this.cancelToken.IsCancellationRequested)
                        {
                            break;
                        }

                        pending.Push(directoryEntry);
                    }
                }
            }
        }

        #endregion

        #region Nested Types

        /// <summary>The directory queue.</summary>
        private sealed class DirectoryQueue
        {
            #region Public Properties

            /// <summary>Gets or sets the filter.</summary>
            public Func<string, bool> Filter { get; set; }

            #endregion

            #region Public Methods

            /// <summary>
            /// Whether the file passes the filter.
            /// </summary>
            /// <param name="currentDirectory">
            /// The file. 
            /// </param>
            /// <returns>
            /// The filter result. 
            /// </returns>
            public bool IsFileInFilter(FileInfo currentDirectory)
            {
                // A null file gives false. Filter must be non-null, and GetSnapshot always sets
                // it.
                var result = false;

                if (currentDirectory != null)
                {
                    var filterDelegate = this.Filter;

                    result = filterDelegate(currentDirectory.FullName);
                }

                return result;
            }

            #endregion
        }

        /// <summary>Restricts snapshot deserialization to the snapshot types.</summary>
        private sealed class SnapshotBinder : SerializationBinder
        {
            /// <summary>Resolves a serialized type, rejecting unexpected ones.</summary>
            /// <param name="assemblyName">The assembly name.</param>
            /// <param name="typeName">The type name.</param>
            /// <returns>The type.</returns>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false means an unknown name yields null rather than an exception, and
                // null falls through to the throw below.
                var type = Type.GetType(typeName + ", " + assemblyName, false);

                // Accepts any type from StaticFileInfo's assembly, plus the list and array types,
                // which are named explicitly because List<T> and arrays come from the core
                // library.
                if (type != null
                    && (type.Assembly == typeof(StaticFileInfo).Assembly || type == typeof(List<StaticFileInfo>) || type == typeof(StaticFileInfo[])))
                {
                    return type;
                }

                // Deserialize passes this on to IncludeOrExcludeFiles, which logs it and treats
                // the stored snapshot as empty.
                throw new SerializationException("Unexpected type in the directory snapshot.");
            }
        }

        #endregion
    }
}
