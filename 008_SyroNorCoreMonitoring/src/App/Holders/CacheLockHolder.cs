/*
 * Holds one reader-writer lock in a static field, null until assigned.
 */
using System.Threading;
namespace App.Holders
{
    internal sealed class CacheLockHolder
    {
        internal static System.Threading.ReaderWriterLockSlim CacheLock;
    }
}
