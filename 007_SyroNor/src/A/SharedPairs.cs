/*
 * Holds a sequence of string key/value pairs in a static field; each enumeration walks the stored
 * sequence again.
 */
using System.Collections.Generic;
using System.Security.Principal;
using System.Xml.Serialization;
namespace A
{
    internal sealed class SharedPairs
    {
        internal static IEnumerable<KeyValuePair<string, string>> Value;
    }
}
