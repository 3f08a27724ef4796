/*
 * One static Mutex reference shared by all callers. It starts null and is not readonly.
 */
using System.Threading;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedMutex
    {
        internal static Mutex Value;
    }
}
