// DirectoryWatcher was a ReadDirectoryChangesW watcher (kernel32, Windows only); this one wraps
// System.IO.FileSystemWatcher (inotify under Mono) with the members FileSystemMonitor uses.
using System;
using System.IO;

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
        private readonly FileSystemWatcher watcher;
        private int retries;
        private long eventCount;

        public DirectoryWatcher()
        {
            watcher = new FileSystemWatcher();
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.Size;
            watcher.Changed += (s, e) => Raise(Changed, e);
            watcher.Deleted += (s, e) => Raise(Deleted, e);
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

        private void OnRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            System.Threading.Interlocked.Increment(ref eventCount);
            var handler = Renamed;
            if (handler != null)
            {
                handler(this, new RenamedEventArgs(watcher.Path, e.Name, e.OldName));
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
