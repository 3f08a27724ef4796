// StaticFileInfo was missing: the record of one file in a folder snapshot (FileSnapshotWatcher),
// kept in the snapshot file by BinaryFormatter, so it holds only strings, numbers and dates.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using FileInfo = Alphaleonis.Win32.Filesystem.FileInfo;

namespace SyroNor.Core.Monitoring.Snapshot
{
    /// <summary>
    /// A file's path, existence, times, length and MD5 digest at the time of the snapshot.
    /// </summary>
    [Serializable]
    public sealed class StaticFileInfo
    {
        private readonly string fullPath;
        private readonly bool exists;
        private readonly DateTime lastWriteTimeUtc;
        private readonly DateTime creationTimeUtc;
        private readonly long length;
        private readonly string md5;

        internal StaticFileInfo(FileInfo fileInfo)
        {
            fullPath = fileInfo.FullName;
            // A folder (the snapshot root) is not a file, so it is recorded as missing and only
            // its path takes part in the comparison.
            exists = fileInfo.Exists;
            if (exists)
            {
                lastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
                creationTimeUtc = fileInfo.CreationTimeUtc;
                length = fileInfo.Length;
                md5 = Digest(fullPath);
            }
        }

        public string OriginalPath { get { return fullPath; } }

        public string FullPath { get { return fullPath; } }

        public bool Exists { get { return exists; } }

        public DateTime LastWriteTimeUtc { get { return lastWriteTimeUtc; } }

        public DateTime CreationTimeUtc { get { return creationTimeUtc; } }

        public long Length { get { return length; } }

        /// <summary>
        /// The digest as its decimal bytes joined with no separator, the form GetAllEvents compares.
        /// </summary>
        public string MD5 { get { return md5; } }

        private static string Digest(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                using (var md5Algorithm = System.Security.Cryptography.MD5.Create())
                {
                    return string.Join(string.Empty, md5Algorithm.ComputeHash(stream).Select(b => b.ToString(CultureInfo.InvariantCulture)));
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            return string.Empty;
        }
    }
}
