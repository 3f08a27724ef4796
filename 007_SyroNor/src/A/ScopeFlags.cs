/*
 * Seven single-bit flags; All (127) equals all of them ORed together, 1 through 64.
 */
namespace A
{
    using System;
    [Flags]
    internal enum ScopeFlags
    {
        None = 0,
        Flag1 = 1,
        Flag2 = 2,
        Flag3 = 4,
        Flag4 = 8,
        Flag5 = 16,
        Flag6 = 32,
        Flag7 = 64,
        All = 127
    }
}
