/*
 * Bit flags with one power of two per member, from 1 (Flag01) up to 67108864 (Flag27), plus two
 * preset combinations; [Flags] makes ToString print the names of the set bits.
 */
using System;

namespace SyroNor.Utility.Internal
{
    [Flags]
    internal enum ExtendedFlags
    {
        None = 0,
        Flag01 = 1,
        Flag02 = 2,
        Flag03 = 4,
        Flag04 = 8,
        Flag05 = 16,
        Flag06 = 32,
        Flag07 = 64,
        Flag08 = 128,
        Flag09 = 256,
        Flag10 = 512,
        Flag11 = 1024,
        Flag12 = 2048,
        Flag13 = 4096,
        Flag14 = 8192,
        Flag15 = 16384,
        Flag16 = 32768,
        Flag17 = 65536,
        Flag18 = 131072,
        Flag19 = 262144,
        Flag20 = 524288,
        Flag21 = 1048576,
        Flag22 = 2097152,
        Flag23 = 4194304,
        Flag24 = 8388608,
        Flag25 = 16777216,
        Flag26 = 33554432,
        Flag27 = 67108864,
        /// <summary>
        /// 134217725 is every bit from Flag01 to Flag27 except Flag02, since their full sum
        /// 134217727 minus 2 gives this value.
        /// </summary>
        Composite1 = 134217725,
        /// <summary>
        /// 26500 splits into 16384 + 8192 + 1024 + 512 + 256 + 128 + 4, which is Flag15, Flag14,
        /// Flag11, Flag10, Flag09, Flag08 and Flag03.
        /// </summary>
        Composite2 = 26500
    }
}
