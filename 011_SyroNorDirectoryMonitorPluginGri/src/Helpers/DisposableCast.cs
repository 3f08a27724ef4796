/*
 * Converts an object to IDisposable with 'as', giving null when it does not implement the
 * interface.
 */
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class DisposableCast
    {
        internal static IDisposable As(object value)
        {
            return value as IDisposable;
        }
    }
}
