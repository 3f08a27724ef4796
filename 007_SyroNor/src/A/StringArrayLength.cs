namespace A
{

internal sealed class StringArrayLength
{
/// <summary>
/// Array length is never negative, so the cast keeps the value. A null array throws.
/// </summary>
internal static nuint Get(string[] array)
{
return (nuint)array.Length;
}
}
}
