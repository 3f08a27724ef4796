using System;
namespace A
{

internal class RsaPublicKey : AsymmetricKey
{
internal readonly JMS modulus;
internal readonly JMS exponent;
internal RsaPublicKey(bool isPrivate, JMS modulus, JMS exponent)
: base(isPrivate)
{
this.modulus = modulus;
this.exponent = exponent;
}
internal JMS Modulus
{
get { return modulus; }
}
internal JMS Exponent
{
get { return exponent; }
}
/// <summary>
/// Writes a two-byte length and then the data, and returns the offset just past the block. For
/// example, 128 bytes written at offset 3 return 133.
/// </summary>
internal static int WriteBlock(byte[] data, byte[] buffer, int offset)
{
byte[] lengthBytes;
// The length must be at most 32767 bytes so that it survives the short cast and ReadBlock gets it
// back. It is written in machine byte order.
lengthBytes = BitConverter.GetBytes((short)data.Length);
// The buffer needs room for 2 + data.Length bytes from offset. Otherwise CopyTo throws
// ArgumentException.
lengthBytes.CopyTo(buffer, offset);
offset += 2;
data.CopyTo(buffer, offset);
offset += data.Length;
return offset;
}
/// <summary>
/// Reads a block written by WriteBlock and moves offset past both the length and the data.
/// </summary>
internal static byte[] ReadBlock(byte[] buffer, ref int offset)
{
// Reads the length as a signed 16-bit value. A negative value makes the array allocation throw
// OverflowException.
int length = BitConverter.ToInt16(buffer, offset);
offset += 2;
byte[] data = new byte[length];
Array.Copy(buffer, offset, data, 0, length);
offset += length;
return data;
}
/// <summary>
/// Skips the first three bytes unread. Then it expects the modulus block followed by the exponent
/// block.
/// </summary>
internal static RsaPublicKey FromBytes(byte[] buffer)
{
int offset = 3;
byte[] modulusBytes = ReadBlock(buffer, ref offset);
byte[] exponentBytes = ReadBlock(buffer, ref offset);
// The key is always created as public, whatever the buffer contains.
return new RsaPublicKey(false, new JMS(1, modulusBytes), new JMS(1, exponentBytes));
}
}
}
