/*
 * Keeps one static list of NetApiNative.FileInfo3 entries for this assembly, initially null.
 */
using System.Collections.Generic;
namespace App.Holders
{
    internal sealed class EntryListHolder
    {
        internal static System.Collections.Generic.List<NetApiNative.FileInfo3> Entries;
    }
}
