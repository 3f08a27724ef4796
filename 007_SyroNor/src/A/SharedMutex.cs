/*
 * Holds one Mutex in a static field shared by the whole process, null until assigned.
 */
using System.Threading;
namespace A
{
    internal sealed class SharedMutex
    {
        internal static Mutex Value;
    }
}
