/*
 * Static slot for one XDocument, visible to all code in the assembly.
 */
using System.Xml.Linq;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedXDocument
    {
        internal static XDocument Value;
    }
}
