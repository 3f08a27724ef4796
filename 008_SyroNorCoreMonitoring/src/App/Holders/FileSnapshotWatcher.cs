/*
 * Snapshot.cs contains code for reading a set of files from a specified directory.
 */
namespace App.Holders {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using SyroNor.Core.Monitoring.Snapshot;

    using FileInfo = Alphaleonis.Win32.Filesystem.FileInfo;
    using DirectoryInfo = Alphaleonis.Win32.Filesystem.DirectoryInfo;

    /// <summary>
    /// Handles specifying a directory from which to collect a file snapshot.
    /// </summary>
    internal sealed class FileSnapshotWatcher : IDisposable {
        private readonly BinaryFormatter formatter;
        private CancellationToken cancelToken;
        private IEnumerable<StaticFileInfo> addedFiles;
        private IEnumerable<StaticFileInfo> removedFiles;
        private readonly object snapshotLock = new object();
        private readonly string previousSnapshotFile = String.Empty;
        private readonly string snapshotDirectory = String.Empty;
        private readonly SynchronizedCollection<StaticFileInfo> recordedChangedFiles = new SynchronizedCollection<StaticFileInfo>();
        private readonly SynchronizedCollection<StaticFileInfo> recordedRemovedFiles = new SynchronizedCollection<StaticFileInfo>();
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSnapshotWatcher" />
        /// class that reads files from the specified directory and compares
        /// the previous snapshot of that directory to determine if anything
        /// has changed.
        /// </summary>
        public FileSnapshotWatcher(string directory, string snapshotFile) {
            cancelToken = cancelTokenSource.Token;

            snapshotDirectory = directory;
            previousSnapshotFile = snapshotFile;

            BinaryFormatter bf = new BinaryFormatter();
            bf.FilterLevel = TypeFilterLevel.Low;
            bf.TypeFormat = FormatterTypeStyle.TypesWhenNeeded;
            // The binder throws SerializationException for any type outside its list.
            // UpdateSnapshot catches that and treats the stored snapshot as empty.
            bf.Binder = new SnapshotBinder();
            formatter = bf;
        }

        /// <summary>
        /// Returns the time the previous snapshot was written, or the current time
        /// when no previous snapshot exists.
        /// </summary>
        public DateTime PreviousSnapshotTimeStamp {
            get {
                if (File.Exists(previousSnapshotFile)) {
                    return File.GetLastWriteTimeUtc(previousSnapshotFile);
                }
                return DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Performs the necessary tear down clean-up operations in order to
        /// properly dispose of the directory handle in a timely manner.
        /// </summary>
        /// <remarks>
        /// Refuse to dispose this field, otherwise it'll cause real problems.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "cancelTokenSource", Justification = "Refuse to dispose the cancellation token source, just causes token checks to break.")]
        public void Dispose() {
            if (cancelTokenSource != null) {
                // The source is cancelled but not disposed. cancelToken was copied in the
                // constructor, so running crawls still see the cancellation, and a second Dispose
                // does nothing.
                cancelTokenSource.Cancel();
                cancelTokenSource = null;
            }
        }

        /// <summary>
        /// Collects a static snapshot of file information.
        /// </summary>
        public void RecordFile(FileInfo fileInfo, bool removed) {
            // A null argument is ignored. Recorded entries persist across updates until
            // ClearBuffers.
            if (fileInfo != null) {
                lock (snapshotLock) {
                    if (removed) {
                        recordedRemovedFiles.Add(new StaticFileInfo(fileInfo));
                    } else {
                        recordedChangedFiles.Add(new StaticFileInfo(fileInfo));
                    }
                }
            }
        }

        /// <summary>
        /// Takes a new snapshot, compares it with the previous one and stores it.
        /// Returns true if the difference between the previous and current snapshot
        /// is non-zero.
        /// </summary>
        public bool UpdateSnapshot(bool recurse, Func<string, bool> include) {
            if (!Directory.Exists(snapshotDirectory) && !File.Exists(snapshotDirectory)) {
                return false;
            }

            ICollection<StaticFileInfo> currentSnapshotFiles = new List<StaticFileInfo>();
            ICollection<StaticFileInfo> previousSnapshotFiles = new List<StaticFileInfo>();

            try {
                var watch = Stopwatch.StartNew();
                // A null filter accepts every file.
                CollectSnapshot(snapshotDirectory, recurse, currentSnapshotFiles, include ?? (s => true));
                watch.Stop();

                Trace.TraceInformation("SNAPSHOT({2}): Read {1} files in {0} msec", watch.ElapsedMilliseconds, currentSnapshotFiles.Count, snapshotDirectory);
            } catch (IOException e) {
                Trace.WriteLine("SNAPSHOT/WARN: " + e, snapshotDirectory);
                return false;
            }

            // A requested cancellation may cause the snapshot to never complete accurately.
            if (cancelToken.IsCancellationRequested) {
                return false;
            }

            try {
                Directory.CreateDirectory(Path.GetDirectoryName(previousSnapshotFile));
                using (var fs = File.Open(previousSnapshotFile, FileMode.OpenOrCreate)) {
                    if (fs.Length > 0L) {
                        try {
                            fs.Seek(0L, SeekOrigin.Begin);
                            previousSnapshotFiles = formatter.Deserialize(fs) as ICollection<StaticFileInfo>;
                        } catch (SerializationException e) {
                            Trace.WriteLine("SNAPSHOT/WARN: Serialization Read Error: " + previousSnapshotFile, e.Message);
                        }
                        // A failed or rejected read leaves the previous snapshot empty, so every
                        // current file then looks new.
                        if (previousSnapshotFiles == null) {
                            previousSnapshotFiles = new List<StaticFileInfo>();
                        }
                    } else {
                        // An empty or newly created snapshot file is seeded with the current
                        // snapshot as a baseline, so the first run reports nothing.
                        formatter.Serialize(fs, currentSnapshotFiles);
                        return false;
                    }
                }
            } catch (IOException e) {
                Trace.WriteLine("SNAPSHOT/WARN: " + previousSnapshotFile, e.Message);
                return false;
            }

            var equalityComparer = new StaticFileInfoEqualityComparer();
            // SequenceEqual compares in order, and the order comes from the depth-first stack
            // walk, so the same files listed in a different order count as a change.
            if (Enumerable.SequenceEqual(currentSnapshotFiles, previousSnapshotFiles, equalityComparer)) {
                Trace.WriteLine("SNAPSHOT: No changes have occurred since last snapshot", snapshotDirectory);
                return false;
            }

            try {
                // The file is rewritten only when the snapshots differ. If this write fails, the
                // event sets from the previous update are kept and false is returned.
                using (FileStream fs = File.Open(previousSnapshotFile, FileMode.Truncate)) {
                    formatter.Serialize(fs, currentSnapshotFiles);
                }
            } catch (IOException e) {
                Trace.WriteLine("SNAPSHOT/WARN: " + previousSnapshotFile, e.Message);
                return false;
            }

            lock (snapshotLock) {
                // Both sets are deferred LINQ queries, so recordedChangedFiles and
                // recordedRemovedFiles are read again each time they are enumerated. RecordFile
                // calls made after this point still filter later events. Entries recorded with
                // removed false drop out of both sides (the watcher reported them). Entries recorded
                // with removed true drop out of the removed side. Recorded entries are matched by
                // path, the snapshots by path, write time and length, so a changed file stands on
                // both sides.
                var recorded = new CaseInsensitiveFileInfoComparer();
                addedFiles = currentSnapshotFiles.Except(recordedChangedFiles, recorded).Except(previousSnapshotFiles, equalityComparer);
                removedFiles = previousSnapshotFiles.Except(recordedRemovedFiles, recorded).Except(recordedChangedFiles, recorded).Except(currentSnapshotFiles, equalityComparer);
            }
            return true;
        }

        /// <summary>
        /// Returns creation events for the files that appeared since the previous snapshot.
        /// </summary>
        public IEnumerable<FileSystemEventArgs> GetCreatedEvents() {
            lock (snapshotLock) {
                if (removedFiles == null || addedFiles == null) {
                    return new List<FileSystemEventArgs>();
                }

                // ToList evaluates the deferred sets while the lock is held, so RecordFile and
                // ClearBuffers cannot change them mid-enumeration. Paths in the added set but not
                // in the removed set are creations.
                return addedFiles.Except(removedFiles, new CaseInsensitiveFileInfoComparer()).Select(e => new FileSystemEventArgs(WatcherChangeTypes.Created, Path.GetDirectoryName(e.FullPath), Path.GetFileName(e.FullPath))).ToList();
            }
        }

        /// <summary>
        /// Returns change events for the files present in both the added and removed
        /// sets, filtered on whether they have settled since the snapshot was taken.
        /// </summary>
        public IEnumerable<FileSystemEventArgs> GetAllEvents(bool waited) {
            IEnumerable<StaticFileInfo> found = null;

            lock (snapshotLock) {
                if (removedFiles == null || addedFiles == null) {
                    return new List<FileSystemEventArgs>();
                }
                // Paths on both sides are candidates for change events. The list is taken under
                // the lock, and the disk checks below run without it.
                found = removedFiles.Intersect(addedFiles, new CaseInsensitiveFileInfoComparer()).ToList();
            }

            // Keeps only entries whose file now matches the recorded time, length and digest,
            // meaning it has settled; entries recorded as missing pass unchecked. The digest is
            // compared as its decimal bytes joined with no separator, e.g. bytes 1 and 171 give
            // "1171", so e.MD5 must use the same form.
            if (waited) {
                found = found.Where(e => (!e.Exists || new FileInfo(e.FullPath).LastWriteTimeUtc == e.LastWriteTimeUtc) &&
                                         (!e.Exists || new FileInfo(e.FullPath).Length == e.Length) &&
                                         (!e.Exists || String.Equals(String.Join(String.Empty, DigestFile(e.FullPath).Select(b => b.ToString(CultureInfo.InvariantCulture))), e.MD5)));
            } else {
                // Keeps entries whose file has been written since it was recorded, or that were
                // recorded as missing.
                found = found.Where(e => !e.Exists || new FileInfo(e.FullPath).LastWriteTimeUtc != e.LastWriteTimeUtc);
            }

            // Unlike the other event methods, this result is not materialized. The disk checks run
            // outside the lock and again on every enumeration.
            return found.Select(e => new FileSystemEventArgs(WatcherChangeTypes.Changed, Path.GetDirectoryName(e.FullPath), Path.GetFileName(e.FullPath)));
        }

        /// <summary>
        /// Returns deletion events for the files that disappeared since the previous snapshot.
        /// </summary>
        public IEnumerable<FileSystemEventArgs> GetDeletedEvents() {
            lock (snapshotLock) {
                if (removedFiles == null || addedFiles == null) {
                    return new List<FileSystemEventArgs>();
                }

                // Paths found only in the removed set are deletions.
                return removedFiles.Except(addedFiles, new CaseInsensitiveFileInfoComparer()).Select(e => new FileSystemEventArgs(WatcherChangeTypes.Deleted, Path.GetDirectoryName(e.FullPath), Path.GetFileName(e.FullPath))).ToList();
            }
        }

        /// <summary>
        /// Returns change events for the added files that also exist in the removed set
        /// with a differing time stamp.
        /// </summary>
        public IEnumerable<FileSystemEventArgs> GetChangedEvents() {
            lock (snapshotLock) {
                if (removedFiles == null || addedFiles == null) {
                    return new List<FileSystemEventArgs>();
                }

                // Intersect by path keeps the current-side entries whose previous entry is
                // recorded as missing or whose creation time on disk differs from the recorded
                // one.
                return addedFiles.Intersect(removedFiles.Where(e => !e.Exists || new FileInfo(e.FullPath).CreationTimeUtc != e.CreationTimeUtc), new CaseInsensitiveFileInfoComparer()).Select(e => new FileSystemEventArgs(WatcherChangeTypes.Changed, Path.GetDirectoryName(e.FullPath), Path.GetFileName(e.FullPath))).ToList();
            }
        }

        /// <summary>
        /// Clears the tracking lists of newly recent file modifications as well as any
        /// files marked as newly read only files.
        /// </summary>
        public void ClearBuffers() {
            lock (snapshotLock) {
                if (recordedChangedFiles != null) {
                    recordedChangedFiles.Clear();
                }
                if (recordedRemovedFiles != null) {
                    recordedRemovedFiles.Clear();
                }
                // Only sets that already exist are replaced with empty ones, so before the first
                // successful update the event methods still take the null path.
                if (addedFiles != null) {
                    addedFiles = new SynchronizedCollection<StaticFileInfo>();
                }
                if (removedFiles != null) {
                    removedFiles = new SynchronizedCollection<StaticFileInfo>();
                }
            }
        }

        /// <summary>
        /// Returns the byte array MD5 sum of the file specified by the input string.
        /// </summary>
        private static byte[] DigestFile(string filename) {
            try {
				using (var stream = File.OpenRead(filename)) {
					return MD5.Create().ComputeHash(stream)
						?? new byte[0];
				}
			} catch (InvalidOperationException) {
			} catch (UnauthorizedAccessException) {
			} catch (IOException) {}

			return new byte[0];
		}

        /// <summary>
        /// Gathers snapshot information from the specified directory path and recursive flag.
        /// </summary>
        /// <remarks>
        /// The filesystem crawler stops early when cancellation is requested.
        /// </remarks>
        private void CollectSnapshot(string root, bool recurse, ICollection<StaticFileInfo> collection, Func<string, bool> include) {
            // This is a stack, so traversal is depth-first and later-listed subdirectories are
            // visited first. This fixes the list order that UpdateSnapshot compares.
            var queue = new Stack<string>(100);
            queue.Push(root);

            while (queue.Count > 0) {
                if (cancelToken.IsCancellationRequested) {
                    queue.Clear();
                    return;
                }

                string dir = queue.Pop();
                // Without recursion this stays empty, so no subdirectory is pushed.
                string[] next = Enumerable.Empty<string>().ToArray();

                /*
                 * Enumerate directories if recursive is enabled.
                 */
                if (recurse) {
                    try {
                        next = Directory.GetDirectories(dir);
                    } catch (UnauthorizedAccessException) {
                        // A directory whose subdirectories cannot be listed is skipped along with
                        // its own files.
                        continue;
                    } catch (DirectoryNotFoundException) {
                        continue;
                    } catch (PathTooLongException) {
                        continue;
                    }
                }

                /*
                 * Obtain all files in the specified directory; the root directory
                 * itself is also added to the file collection for this snapshot.
                 */
                IEnumerable<FileInfo> files = Enumerable.Empty<FileInfo>();
                try {
                    files = new DirectoryInfo(dir).EnumerateFiles().ToList();
                    if (String.Equals(dir, root)) {
                        // Only the root directory's own entry is stored, so its time stamps take
                        // part in the comparison; subdirectory entries are not.
                        collection.Add(new StaticFileInfo(new FileInfo(dir)));
                    }
                } catch (UnauthorizedAccessException) {
                    continue;
                } catch (DirectoryNotFoundException) {
                    continue;
                } catch (PathTooLongException) {
                    continue;
                }

                /*
                 * If any files are found, add those passing the filter to the snapshot.
                 */
                if (files != null) {
                    // The filter receives the file name only, not the full path.
                    var valid = files.Where(e => e != null && include(e.Name));
                    foreach (var file in valid) {
                        if (cancelToken.IsCancellationRequested) {
                            break;
                        }
                        try {
                            collection.Add(new StaticFileInfo(file));

                            // Don't break out if an individual file is inaccessible.
                        } catch (IOException) {}
                    }
                }

                // Queue subdirectories for traversal.
                if (next != null) {
                    foreach (string directory in next) {
                        if (cancelToken.IsCancellationRequested) {
                            break;
                        }
                        queue.Push(directory);
                    }
                }
            }
        }

        /// <summary>
        /// Restricts snapshot deserialization to the types a snapshot file contains.
        /// </summary>
        private sealed class SnapshotBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                // With throwOnError false, an unknown type gives null, which is rejected the same
                // way as a disallowed one.
                Type type = Type.GetType(String.Format(CultureInfo.InvariantCulture, "{0}, {1}", typeName, assemblyName), false);
                if (type == null || !IsAllowed(type)) {
                    throw new SerializationException("Unexpected type in snapshot file: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type) {
                while (type.IsArray) {
                    type = type.GetElementType();
                }
                // List<StaticFileInfo> is named explicitly because it lives in the core library,
                // not in StaticFileInfo's assembly. Its element array passes through the array
                // unwrapping above.
                if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(List<StaticFileInfo>)) {
                    return true;
                }
                return type.Assembly == typeof(StaticFileInfo).Assembly;
            }
        }
    }
}
