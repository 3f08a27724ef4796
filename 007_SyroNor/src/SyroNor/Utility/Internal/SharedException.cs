/*
 * Static, reassignable slot for one Exception reference. It starts as null.
 */
using System;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedException
    {
        internal static Exception Value;
    }
}
