/*
 * Turns a string into an XName through its implicit operator, which caches names; null gives null.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class XNameConverter
    {
        internal static System.Xml.Linq.XName Convert(string name)
        {
            return (System.Xml.Linq.XName)name;
        }
    }
}
