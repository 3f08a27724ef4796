// Stand-in for AlphaFS (Alphaleonis.Win32.Filesystem): the real library calls Win32 long-path APIs and
// fails under Mono, so these types hand each call on to System.IO. Only members the callers use are here.
using System.Collections.Generic;
using System.Linq;

namespace Alphaleonis.Win32.Filesystem
{
    /// <summary>Path helpers over System.IO.Path.</summary>
    public static class Path
    {
        public static readonly char DirectorySeparatorChar = System.IO.Path.DirectorySeparatorChar;

        public static string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(path);
        }

        public static string GetFullPath(string path)
        {
            return System.IO.Path.GetFullPath(path);
        }

        public static string GetDirectoryName(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        public static string Combine(params string[] paths)
        {
            return System.IO.Path.Combine(paths);
        }
    }

    /// <summary>File helpers over System.IO.File.</summary>
    public static class File
    {
        public static bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }

        public static string ReadAllText(string path)
        {
            return System.IO.File.ReadAllText(path);
        }
    }

    /// <summary>Directory helpers over System.IO.Directory.</summary>
    public static class Directory
    {
        public static bool Exists(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        public static DirectoryInfo GetParent(string path)
        {
            var parent = System.IO.Directory.GetParent(path);
            return parent == null ? null : new DirectoryInfo(parent.FullName);
        }
    }

    /// <summary>Base of FileInfo and DirectoryInfo, wrapping the System.IO entry.</summary>
    public abstract class FileSystemInfo
    {
        internal FileSystemInfo(System.IO.FileSystemInfo info)
        {
            Info = info;
        }

        internal System.IO.FileSystemInfo Info { get; }

        public string FullName { get { return Info.FullName; } }

        public string Name { get { return Info.Name; } }

        public bool Exists { get { return Info.Exists; } }

        public System.IO.FileAttributes Attributes { get { return Info.Attributes; } }

        public System.DateTime CreationTimeUtc { get { return Info.CreationTimeUtc; } }

        public System.DateTime LastWriteTimeUtc { get { return Info.LastWriteTimeUtc; } }

        public override string ToString()
        {
            return Info.ToString();
        }
    }

    /// <summary>A file, over System.IO.FileInfo.</summary>
    public sealed class FileInfo : FileSystemInfo
    {
        public FileInfo(string fileName) : base(new System.IO.FileInfo(fileName))
        {
        }

        public long Length { get { return ((System.IO.FileInfo)Info).Length; } }
    }

    /// <summary>A directory, over System.IO.DirectoryInfo.</summary>
    public sealed class DirectoryInfo : FileSystemInfo
    {
        public DirectoryInfo(string path) : base(new System.IO.DirectoryInfo(path))
        {
        }

        public IEnumerable<FileInfo> EnumerateFiles()
        {
            return ((System.IO.DirectoryInfo)Info).EnumerateFiles().Select(f => new FileInfo(f.FullName));
        }
    }
}
