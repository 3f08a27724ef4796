/*
 * Uses 'as' to get an object's IDisposable view, returning null, not throwing, for unsupported
 * types.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DisposableCast {
        internal static IDisposable Cast(object value) {
            return value as IDisposable;
        }
    }
}
