/*
 * Holds an array of Type objects in a static field shared by the whole process, null until
 * assigned.
 */
using System;
namespace A
{
    internal sealed class SharedTypes
    {
        internal static Type[] Value;
    }
}
