namespace A
{

internal sealed class ByteArrayFactory
{
/// <summary>
/// A negative length throws OverflowException. A zero length gives an empty array.
/// </summary>
internal static byte[] Create(int length)
{
return new byte[length];
}
}
}
