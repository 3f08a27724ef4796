/*
 * Holds one XDocument in a static field shared by the whole process, null until assigned.
 */
using System.Xml.Linq;
namespace A
{
    internal sealed class SharedDocument
    {
        internal static XDocument Value;
    }
}
