/*
 * Static, reassignable slot for a string sequence. It is null until some code sets it.
 */
using System.Collections.Generic;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedStringSequence
    {
        internal static IEnumerable<string> Value;
    }
}
