/*
 * Holds one Exception in a static field shared by the whole process, null until assigned.
 */
using System;
namespace A
{
    internal sealed class SharedError
    {
        internal static Exception Value;
    }
}
