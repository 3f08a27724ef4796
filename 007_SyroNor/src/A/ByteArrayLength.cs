namespace A
{

internal sealed class ByteArrayLength
{
/// <summary>
/// Array length is never negative, so the cast keeps the value. A null array throws.
/// </summary>
internal static nuint Get(byte[] array)
{
return (nuint)array.Length;
}
}
}
