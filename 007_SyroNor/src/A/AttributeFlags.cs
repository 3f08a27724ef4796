/*
 * Defines a 32-bit unsigned flag set with one member per bit and several named multi-bit masks.
 * Values combine with bitwise OR and are tested with AND.
 */
namespace A
{
    using System;
    [Flags]
    internal enum AttributeFlags : uint
    {
        None = 0u,
        Bit0 = 1u,
        Bit1 = 2u,
        Bit2 = 4u,
        /// <summary>
        /// Equal to Bit1 | Bit2, so a value holding exactly those two bits prints under this name.
        /// </summary>
        Bits1And2 = 6u,
        Bit3 = 8u,
        Bit4 = 16u,
        Bit5 = 32u,
        Bit6 = 64u,
        Bit7 = 128u,
        Bit8 = 256u,
        Bit9 = 512u,
        Bit10 = 1024u,
        Bit11 = 2048u,
        Bit12 = 4096u,
        Bit13 = 8192u,
        Bit14 = 16384u,
        Bit15 = 32768u,
        Bit16 = 65536u,
        Bit17 = 131072u,
        Bit18 = 262144u,
        Bit19 = 524288u,
        Bit20 = 1048576u,
        Bit21 = 2097152u,
        Bit22 = 4194304u,
        Bit23 = 8388608u,
        Bit24 = 16777216u,
        Bit25 = 33554432u,
        Bit26 = 67108864u,
        Bit27 = 134217728u,
        Bit28 = 268435456u,
        Bit29 = 536870912u,
        Bit30 = 1073741824u,
        Bit31 = 2147483648u,
        /// <summary>
        /// These are multi-bit masks: (x &amp; Combined1) == Combined1 needs every bit of the mask,
        /// while a non-zero AND needs only one of them.
        /// </summary>
        Combined1 = 36352u,
        Combined2 = 298496u,
        Combined3 = 302182720u,
        Combined4 = 641728512u,
        Combined5 = 33685760u
    }
}
