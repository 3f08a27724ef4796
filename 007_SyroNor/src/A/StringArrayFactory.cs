namespace A
{

internal sealed class StringArrayFactory
{
/// <summary>
/// A negative length throws OverflowException. The new array holds only null entries.
/// </summary>
internal static string[] Create(int length)
{
return new string[length];
}
}
}
