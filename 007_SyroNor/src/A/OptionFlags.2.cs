namespace A
{

using System;

/// <summary>
/// The uint base lets all 32 bits be used as flags, up to Bit31 = 2147483648.
/// </summary>
[Flags]
internal enum OptionFlags : uint
{
None = 0,
Bit0 = 1,
Bit1 = 2,
Bit2 = 4,
/// <summary>
/// Bits1And2 equals 6, so testing it needs both bits set, not just one.
/// </summary>
Bits1And2 = (Bit1 | Bit2),
Bit3 = 8,
Bit4 = 16,
Bit5 = 32,
Bit6 = 64,
Bit7 = 128,
Bit8 = 256,
Bit9 = 512,
Bit10 = 1024,
Bit11 = 2048,
Bit12 = 4096,
Bit13 = 8192,
Bit14 = 16384,
Bit15 = 32768,
Bit16 = 65536,
Bit17 = 131072,
Bit18 = 262144,
Bit19 = 524288,
Bit20 = 1048576,
Bit21 = 2097152,
Bit22 = 4194304,
Bit23 = 8388608,
Bit24 = 16777216,
Bit25 = 33554432,
Bit26 = 67108864,
Bit27 = 134217728,
Bit28 = 268435456,
Bit29 = 536870912,
Bit30 = 1073741824,
Bit31 = 2147483648U,
GroupA = (((Bit9 | Bit10) | Bit11) | Bit15),
/// <summary>
/// GroupB is GroupA plus Bit18. GroupA is 35328 and GroupB is 297472.
/// </summary>
GroupB = ((((Bit9 | Bit10) | Bit11) | Bit15) | Bit18),
GroupC = ((((((((Bit6 | Bit8) | Bit12) | Bit13) | Bit14) | Bit15) | Bit17) | Bit25) | Bit28),
GroupD = (((Bit22 | Bit25) | Bit26) | Bit29),
/// <summary>
/// GroupE is 33685760. All of its bits are also in GroupC.
/// </summary>
GroupE = ((Bit8 | Bit17) | Bit25),
}
}
