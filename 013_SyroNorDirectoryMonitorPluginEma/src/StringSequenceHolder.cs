/*
 * Holds one string sequence reference; enumeration stays deferred until a caller iterates it.
 */
using System.Collections.Generic;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class StringSequenceHolder {
        internal static IEnumerable<string> Value;
    }
}
