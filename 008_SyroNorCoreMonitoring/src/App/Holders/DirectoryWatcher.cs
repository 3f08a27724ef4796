// DirectoryWatcher was a ReadDirectoryChangesW watcher (kernel32, Windows only); this one wraps
// System.IO.FileSystemWatcher (inotify under Mono) with the members FileSystemMonitor uses.
using System;
using System.IO;
using System.Linq;

namespace App.Holders
{
    /// <summary>
    /// Handler of a rename reported by <see cref="DirectoryWatcher"/>.
    /// </summary>
    internal delegate void ChangeHandler(object sender, RenamedEventArgs e);

    /// <summary>
    /// A rename: the new path and name, and the old ones.
    /// </summary>
    internal sealed class RenamedEventArgs : FileSystemEventArgs
    {
        public RenamedEventArgs(string directory, string name, string oldName)
            : base(WatcherChangeTypes.Renamed, directory, name)
        {
            OldName = oldName;
            OldFullPath = Path.Combine(directory, oldName ?? string.Empty);
        }

        public string OldName { get; private set; }

        public string OldFullPath { get; private set; }
    }

    /// <summary>
    /// Watches a folder for changes, deletes and renames. A watcher error other than a buffer
    /// overflow switches the watcher on again up to <see cref="RetryCount"/> times; after that it
    /// raises <see cref="Failed"/> for the watched folder and then <see cref="Error"/>.
    /// </summary>
    internal sealed class DirectoryWatcher : IDisposable
    {
        /// <summary>
        /// How soon after a create a delete in the same folder counts as the other half of a rename.
        /// </summary>
        private static readonly TimeSpan RenameWindow = TimeSpan.FromMilliseconds(100);

        private readonly FileSystemWatcher watcher;
        private readonly object renameLock = new object();
        private readonly System.Collections.Generic.Dictionary<string, DateTime> renameTargets = new System.Collections.Generic.Dictionary<string, DateTime>(StringComparer.Ordinal);
        private string lastCreatedPath;
        private DateTime lastCreatedTime;
        private int retries;
        private long eventCount;

        public DirectoryWatcher()
        {
            watcher = new FileSystemWatcher();
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.Size;
            watcher.Changed += (s, e) => Raise(Changed, e);
            watcher.Created += OnCreated;
            watcher.Deleted += OnDeleted;
            watcher.Renamed += OnRenamed;
            watcher.Error += OnError;
        }

        public event FileSystemEventHandler Changed;

        public event FileSystemEventHandler Deleted;

        public event ChangeHandler Renamed;

        public event FileSystemEventHandler Failed;

        public event ErrorEventHandler Error;

        public int RetryCount { get; set; }

        public long EventCount
        {
            get { return eventCount; }
        }

        public string Path
        {
            get { return watcher.Path; }
            set { watcher.Path = value; }
        }

        public string Filter
        {
            get { return watcher.Filter; }
            set { watcher.Filter = value; }
        }

        public int InternalBufferSize
        {
            get { return watcher.InternalBufferSize; }
            set { watcher.InternalBufferSize = value; }
        }

        public NotifyFilters NotifyFilter
        {
            get { return watcher.NotifyFilter; }
            set { watcher.NotifyFilter = value; }
        }

        public bool IncludeSubdirectories
        {
            get { return watcher.IncludeSubdirectories; }
            set { watcher.IncludeSubdirectories = value; }
        }

        public bool EnableRaisingEvents
        {
            get { return watcher.EnableRaisingEvents; }
            set
            {
                retries = 0;
                watcher.EnableRaisingEvents = value;
            }
        }

        public void Dispose()
        {
            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
        }

        private void Raise(FileSystemEventHandler handler, FileSystemEventArgs e)
        {
            System.Threading.Interlocked.Increment(ref eventCount);
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnCreated(object sender, FileSystemEventArgs e)
        {
            lock (renameLock)
            {
                lastCreatedPath = e.FullPath;
                lastCreatedTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Mono's System.IO watcher reports a rename as a create of the new name directly followed
        /// by a delete of the old one. Such a pair (same folder, the old name gone, the new one
        /// there) is raised as the rename it is; any other delete is raised as a delete.
        /// </summary>
        private void OnDeleted(object sender, FileSystemEventArgs e)
        {
            string createdPath;
            lock (renameLock)
            {
                createdPath = DateTime.UtcNow - lastCreatedTime <= RenameWindow ? lastCreatedPath : null;
                lastCreatedPath = null;
            }

            if (createdPath != null
                && string.Equals(System.IO.Path.GetDirectoryName(createdPath), System.IO.Path.GetDirectoryName(e.FullPath), StringComparison.Ordinal)
                && !File.Exists(e.FullPath) && !Directory.Exists(e.FullPath)
                && (File.Exists(createdPath) || Directory.Exists(createdPath)))
            {
                lock (renameLock)
                {
                    renameTargets[createdPath] = DateTime.UtcNow;
                }

                RaiseRenamed(System.IO.Path.GetDirectoryName(createdPath), System.IO.Path.GetFileName(createdPath), System.IO.Path.GetFileName(e.FullPath));
                return;
            }

            Raise(Deleted, e);
        }

        /// <summary>
        /// True (once) when the path is the new name of a rename paired in the last seconds: the
        /// create the System.IO watcher reported for it was the rename's other half.
        /// </summary>
        public bool IsRenameTarget(string path)
        {
            lock (renameLock)
            {
                foreach (var old in renameTargets.Where(t => DateTime.UtcNow - t.Value > TimeSpan.FromSeconds(5)).Select(t => t.Key).ToList())
                {
                    renameTargets.Remove(old);
                }

                return path != null && renameTargets.Remove(path);
            }
        }

        private void OnRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            RaiseRenamed(watcher.Path, e.Name, e.OldName);
        }

        private void RaiseRenamed(string directory, string name, string oldName)
        {
            System.Threading.Interlocked.Increment(ref eventCount);
            var handler = Renamed;
            if (handler != null)
            {
                handler(this, new RenamedEventArgs(directory, name, oldName));
            }
        }

        private void OnError(object sender, ErrorEventArgs e)
        {
            if (!(e.GetException() is InternalBufferOverflowException) && retries < RetryCount)
            {
                retries++;
                try
                {
                    watcher.EnableRaisingEvents = false;
                    watcher.EnableRaisingEvents = true;
                    return;
                }
                catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
                {
                }
            }

            if (!(e.GetException() is InternalBufferOverflowException))
            {
                var failed = Failed;
                if (failed != null)
                {
                    failed(this, new FileSystemEventArgs(WatcherChangeTypes.All, watcher.Path, string.Empty));
                }
            }

            var error = Error;
            if (error != null)
            {
                error(this, e);
            }
        }
    }
}
